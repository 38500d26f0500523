// Stands in for the Custom Dissolve asset: dissolves the object's materials away (and back) over time.
using UnityEngine;

public class CustomDissolve : MonoBehaviour
{
    public float dissolveTime = 1f;
    public string amountProperty = "_DissolveAmount";

    /// <summary>0 = fully visible, 1 = fully dissolved.</summary>
    public float amount;

    private float target;

    public void Dissolve()
    {
        target = 1f;
    }

    public void Undissolve()
    {
        target = 0f;
    }

    private void Update()
    {
        if (amount == target)
        {
            return;
        }
        float step = dissolveTime <= 0f ? 1f : Time.deltaTime / dissolveTime;
        amount = Mathf.MoveTowards(amount, target, step);
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            if (r.material != null)
            {
                r.material.SetFloat(amountProperty, amount);
            }
        }
    }
}
