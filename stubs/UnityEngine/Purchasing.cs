// Stands in for Unity IAP's UnityEngine.Purchasing namespace, which src only imports.
namespace UnityEngine.Purchasing
{
    internal static class NamespacePlaceholder
    {
    }
}
