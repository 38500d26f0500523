/*
 * Switches Unity's global time scale between one-fifth speed and normal speed.
 */
using UnityEngine;

public class TimeLapper : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }

    public void SlowTime()
    {
        Time.timeScale = 0.2f;
    }

    public void NormalTime()
    {
        Time.timeScale = 1f;
    }
}
