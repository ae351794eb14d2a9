using UnityEngine;

/// <summary>
/// The HUD's report of the route: each flag is set once its stop has been reached.
/// </summary>
public class HudCameraScript : MonoBehaviour {
    public bool startPosition;
    public bool endPosition;
    public bool gasStation;
    public bool sleepStation;
    public bool repairShop;
}
