// Stand-in for LineOfSight: only the members this plug-in uses; not the real LineOfSight.
namespace LineOfSight { }
