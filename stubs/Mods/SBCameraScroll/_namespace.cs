// Stand-in for SBCameraScroll: only the members this plug-in uses; not the real SBCameraScroll.
namespace SBCameraScroll { }
