// Stands in for the FxPro image-effects asset (nothing is drawn here; only enabled matters).
using UnityEngine;

public class FxPro : MonoBehaviour
{
}
