// Stands in for Unity Standard Assets' Antialiasing image effect (nothing is drawn here).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Antialiasing : MonoBehaviour
    {
    }
}
