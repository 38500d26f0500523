// Stand-in for Unity's UI core in namespace UnityEngine: Canvas and CanvasGroup.

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        public bool interactable = true;
    }
}
