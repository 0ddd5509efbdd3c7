// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.
namespace UnityEngine
{
    public partial struct Vector2 { }
    public partial struct Vector3 { }
    public partial struct Vector4 { }
    public partial struct Color { }
    public partial struct Quaternion { }
    public partial struct Rect { }
    public static partial class Mathf { }
    public static partial class Random { }
    public partial class Shader { }
    public partial class Material { }
    public partial class Texture2D { }
    public partial class AssetBundle { }
    public partial class GameObject { }
    public static partial class Debug { }
    public static partial class Application { }
    public static partial class Input { }
    public static partial class Screen { }
    public static partial class Time { }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum KeyCode { None }
}
namespace UnityEngine.Rendering { }
namespace UnityEngine.SceneManagement { }
