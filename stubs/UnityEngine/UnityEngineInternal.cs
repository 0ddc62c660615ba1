// Stand-in for the UnityEngineInternal namespace (the engine cannot be had): a caller names it in a
// using line and uses nothing from it.
namespace UnityEngineInternal
{
    internal static class NamespaceMarker
    {
    }
}
