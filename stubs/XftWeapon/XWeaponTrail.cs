// Stands in for the X-WeaponTrail asset (XftWeapon): a weapon trail that can fade out smoothly.
using UnityEngine;

namespace XftWeapon
{
    public class XWeaponTrail : MonoBehaviour
    {
        public Color MyColor = Color.white;

        private float fadeTime;
        private float fadeLeft;

        public void Activate()
        {
            fadeLeft = 0f;
            Color c = MyColor;
            c.a = 1f;
            MyColor = c;
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            fadeLeft = 0f;
            gameObject.SetActive(false);
        }

        /// <summary>Fades the trail out over fadeTime seconds, then deactivates it.</summary>
        public void StopSmoothly(float fadeTime)
        {
            this.fadeTime = fadeTime;
            fadeLeft = fadeTime;
            if (fadeTime <= 0f)
            {
                Deactivate();
            }
        }

        private void Update()
        {
            if (fadeLeft <= 0f)
            {
                return;
            }
            fadeLeft -= Time.deltaTime;
            Color c = MyColor;
            c.a = Mathf.Max(0f, fadeLeft / fadeTime);
            MyColor = c;
            if (fadeLeft <= 0f)
            {
                Deactivate();
            }
        }
    }
}
