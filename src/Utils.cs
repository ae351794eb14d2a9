using UnityEngine;

/// <summary>
/// Scales lengths laid out for the reference screen to the screen the game runs on.
/// </summary>
public static class Utils {
    public const float referenceWidth = 960f;
    public const float referenceHeight = 640f;

    public static float getX(float x)
    {
        return x * Screen.width / referenceWidth;
    }

    public static float getY(float y)
    {
        return y * Screen.height / referenceHeight;
    }
}
