// Stand-in for two namespaces the scripts import but take nothing from: a UI add-on's (GameBasics_NinjaNun)
// and the engine's rendering module (UnityEngine.Rendering). C# knows a namespace only by a type in it.
namespace GameBasics_NinjaNun
{
    internal static class Namespace { }
}

namespace UnityEngine.Rendering
{
    internal static class Namespace { }
}
