// Stands in for TextMesh Pro (TMPro), which src only imports.
namespace TMPro
{
    internal static class NamespacePlaceholder
    {
    }
}
