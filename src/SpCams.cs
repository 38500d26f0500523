using System;

/// <summary>
/// One cinematic camera preset for the battle runner camera (RunnerCamera, CameraDirector.DoTheRunner).
/// pl* place the camera as multiples of the runner's corner distances, to* offset the look-at point,
/// z_correction_mid replaces plZ for a target standing in the middle row, duration is the glide time
/// in seconds. aroundHero orbits the target instead of the stage centre; isHero marks a preset framed
/// for the player's side.
/// </summary>
[Serializable]
public class SpCams
{
    public float plX;
    public float plY;
    public float plZ;

    public float toX;
    public float toY;
    public float toZ;

    public float z_correction_mid;
    public float duration;

    public bool isHero;
    public bool aroundHero;
}
