// Stand-ins for the Spine runtime (Spine.Unity) and a Peltaren library: the scripts import these
// namespaces only. An empty namespace is not written to the assembly, so each holds one internal
// marker type to make `using` resolve from other assemblies.
namespace Spine.Unity
{
    internal static class NamespaceMarker
    {
    }
}

namespace Peltaren
{
    internal static class NamespaceMarker
    {
    }
}
