using UnityEngine;

/// <summary>
/// Marks a ground collider on the world map with the kind of movement it allows.
/// </summary>
public class LayerMovement : MonoBehaviour
{
    public LMType layerMove;
}
