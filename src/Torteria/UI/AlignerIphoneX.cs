/*
 * Moves a UI element by positionOnLL on devices that report a brow.
 */
using Torteria;
using UnityEngine;
namespace Torteria.UI
{
    public class AlignerIPhoneX : MonoBehaviour
    {
        public void ShowBrow()
        {
            if ( eMachine.Instance.HasBrow )
            {
                Align();
            }
        }
        public Vector2              positionOnLL = new Vector2();
        private RectTransform       rectTrasform     ;
        private void Start()
        {
            rectTrasform = GetComponent<RectTransform>();
            
            // Start caches the RectTransform before calling ShowBrow. ShowBrow needs that
            // reference, so calling it before Start cannot work.
            ShowBrow();
        }
        private void Align()
        {
            // The offset adds to the current position. Calling ShowBrow twice with (0, -40) moves
            // the element by -80 in total.
            rectTrasform.anchoredPosition += positionOnLL;
        }
    }
}
