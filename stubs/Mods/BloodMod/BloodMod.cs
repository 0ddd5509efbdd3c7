// Stand-in for the blood plug-in: only the members this plug-in uses; not the real blood plug-in.
public static partial class BloodMod
{
}
