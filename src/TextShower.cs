/*
 * Only holds a UI Text reference set in the Inspector; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextShower : MonoBehaviour
{
    public Text whatMessage;

}
