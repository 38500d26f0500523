// Stands in for Fungus's bundled copy of iTween (Fungus.iTween): the global iTween under the Fungus name.
namespace Fungus
{
    public class iTween : global::iTween
    {
    }
}
