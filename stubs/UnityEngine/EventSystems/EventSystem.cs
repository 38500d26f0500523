// Stand-in for Unity's UnityEngine.EventSystems: handler interfaces, event data and EventSystem.

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is ignored in this stub; Unity's BaseEventData keeps it for
        /// its currentInputModule and selectedObject.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// Only Left is defined in this stub; Unity's InputButton also has Right and Middle.
        /// </summary>
        public enum InputButton
        {
            Left = 0,
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
            position = Vector2.zero;
            button = InputButton.Left;
        }

        public GameObject pointerDrag { get; set; }
        public Vector2 position { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerPress { get; set; }

        // No raycaster found the press, so there is no camera (screen space, as for an overlay canvas).
        public Camera pressEventCamera
        {
            get { return null; }
        }
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem currentValue;

        public static EventSystem current
        {
            get { return Object.IsNull(currentValue) ? null : currentValue; }
            set { currentValue = value; }
        }

        protected virtual void OnEnable()
        {
            if (current == null)
            {
                currentValue = this;
            }
        }

        protected virtual void OnDisable()
        {
            if (ReferenceEquals(currentValue, this))
            {
                currentValue = null;
            }
        }

        // There is no pointer hovering over anything here; commands act directly on objects.
        public bool IsPointerOverGameObject()
        {
            return false;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
