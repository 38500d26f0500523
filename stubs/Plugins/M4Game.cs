// Stands in for the M4Game namespace that src only imports.
namespace M4Game
{
    internal static class NamespacePlaceholder
    {
    }
}
