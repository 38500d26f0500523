/*
 * Scales this object by its depth when a child BattleHero exists, then, while enabled, shrinks or
 * grows it as that hero moves sideways.
 */
using UnityEngine;

public class zResizer : MonoBehaviour
{
    private GameObject mover;
    private Vector3 baseScale;

    private float zKoeff = 0.1f;
    private float sideOfBattle;

    void Start()
    {
        UpdateZ();
    }

    public void UpdateZ()
    {
        if (GetComponentInChildren<BattleHero>() != null)
        {
            mover = GetComponentInChildren<BattleHero>().gameObject;

            // Clamping z to ±7 keeps the scale between 0.9 and 1.1; for example, z=3.5 gives 1.05.
            float d = 1 + zKoeff * ((Mathf.Clamp(transform.localPosition.z, -7, 7)) / 7);
            baseScale = new Vector3(d, d, d);

            transform.localScale = baseScale;
            // This disables Update, so the per-frame step runs only if the component is enabled
            // again.
            enabled = false;

            if (transform.localPosition.x < 0f)
            {
                sideOfBattle = 1.2f * zKoeff;
            }
            else
            {
                sideOfBattle = -1.2f * zKoeff;
            }
        }
    }

    void Update()
    {
        if (mover != null)
        {
            // For example, the left side (0.12) with hero x=3.5 gives d=0.06, which is subtracted
            // from every axis.
            float d = sideOfBattle * (Mathf.Clamp(mover.transform.localPosition.x, -7, 7)) / 7;
            transform.localScale = new Vector3(baseScale.z - d, baseScale.y - d, baseScale.z - d);
        }
    }
}
