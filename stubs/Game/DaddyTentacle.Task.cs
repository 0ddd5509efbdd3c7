// Stand-in for the host game: only the members this plug-in uses; not the real game.
public partial class DaddyTentacle : Tentacle
{
    public partial class Task : ExtEnum<Task>
    {
        public Task(string value, bool register = false) : base(value, register) { }
        public static readonly Task Locomotion = new Task("Locomotion", true);
        public static readonly Task Hunt = new Task("Hunt", true);
        public static readonly Task Grabbing = new Task("Grabbing", true);
        public static readonly Task ExamineSound = new Task("ExamineSound", true);
    }
}
