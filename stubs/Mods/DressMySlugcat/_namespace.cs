// Stand-in for DressMySlugcat: only the members this plug-in uses; not the real DressMySlugcat.
namespace DressMySlugcat { }
