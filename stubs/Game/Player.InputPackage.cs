// Stand-in for the host game: only the members this plug-in uses; not the real game.
using UnityEngine;

public partial class Player : Creature
{
    /// <summary>One tick of controller input.</summary>
    public partial struct InputPackage
    {
        public int x;
        public int y;
        public bool jmp;
        public bool thrw;
        public bool pckp;
        public bool mp;
        public Vector2 analogueDir;
        public int downDiagonal;

        public bool AnyDirectionalInput => x != 0 || y != 0 || analogueDir.x != 0f || analogueDir.y != 0f;
    }
}
