// Stand-in for SlugBase: only the members this plug-in uses; not the real SlugBase.
namespace SlugBase.Features { }
namespace SlugBase.SaveData { }
namespace SlugBase.DataTypes { }
namespace SlugBase.Assets { }
namespace SlugBase.Features
{
    public static partial class FeatureTypes { }
}
