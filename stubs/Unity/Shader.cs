// Stand-in for UnityEngine: only the members this plug-in uses; not the real UnityEngine.

namespace UnityEngine
{
    /// <summary>A GPU shader; here only its name.</summary>
    public partial class Shader
    {
        public string name;

        public Shader(string name)
        {
            this.name = name;
        }
    }
}
