/*
 * Shows a checklist of five route goals as sprites. At start each goal is tinted white, then the
 * saved level decides which goals are shown and which are dimmed. On every frame, a goal's sprite
 * is swapped to its checked image once the HUD script's matching flag is true. Start must find the
 * object named "Hud Camera" and its HudCameraScript before Update reads the flags.
 */
using UnityEngine;

public class CheckListScript : MonoBehaviour {
    public GameObject startingPosition;
    public GameObject endingPosition;
    public GameObject gasStation;
    public GameObject sleepingPoint;
    public GameObject repairShop;
    /// <summary>
    /// Found by name in Start rather than assigned in the Inspector; if no object is named "Hud
    /// Camera", the GetComponent call in Start throws.
    /// </summary>
    private GameObject hudCameraObj;
    private HudCameraScript hudScript;
	// Use this for initialization
	void Start () {
        hudCameraObj = GameObject.Find("Hud Camera");
        // The string overload of GetComponent returns a Component that is cast here; a missing
        // component gives null, and the first flag read in Update would then throw.
        hudScript = (HudCameraScript)hudCameraObj.GetComponent("HudCameraScript");
        // Every goal is reset to white before setCheckList runs, which may then overwrite some of
        // these colors with the dim tint; reversing the order would undo the dimming.
        startingPosition.GetComponent<SpriteRenderer>().renderer.material.color = Color.white;
        endingPosition.GetComponent<SpriteRenderer>().renderer.material.color = Color.white;
        gasStation.GetComponent<SpriteRenderer>().renderer.material.color = Color.white;
        sleepingPoint.GetComponent<SpriteRenderer>().renderer.material.color = Color.white;
        repairShop.GetComponent<SpriteRenderer>().renderer.material.color = Color.white;
        setCheckList();
	}
	
	// Update is called once per frame
	void Update () {
        checkListPoints();
	}

    /// <summary>
    /// Maps each HUD flag to one goal object and its checked sprite path; the five checks are
    /// independent, so any combination can show as checked.
    /// </summary>
    void checkListPoints()
    {
        // Each check only ever swaps to the checked sprite, and nothing swaps back if a flag later
        // turns false. Resources.Load runs again on every frame while the flag stays true.
        if (hudScript.startPosition)
        {
            // Resources.Load looks for this path under a Resources folder; if the asset is
            // missing, the cast yields null and the goal shows no sprite.
            startingPosition.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/CheckList/StartPositionCheck", typeof(Sprite));
        }

        if (hudScript.endPosition)
        {
            endingPosition.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/CheckList/EndingPositionCheck", typeof(Sprite));
        }

        if (hudScript.gasStation)
        {
            gasStation.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/CheckList/GasStationCheck", typeof(Sprite));
        }

        if (hudScript.sleepStation)
        {
            sleepingPoint.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/CheckList/SleepingPointCheck", typeof(Sprite));
        }

        if (hudScript.repairShop)
        {
            repairShop.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("2D/CheckList/RepairShopCheck", typeof(Sprite));
        }
    }

    /// <summary>
    /// Configures which goals the current level uses; runs once from Start, after the white reset.
    /// </summary>
    void setCheckList()
    {
        // GetInt returns 0 when the key was never saved, so a first run takes case 0.
        int level = PlayerPrefs.GetInt("Level");
        // Each case either activates a goal with SetActive(true) or dims it to black at half
        // alpha, and never deactivates anything. Example: level 2 activates start and gas station,
        // and dims ending, sleeping point and repair shop.
        switch (level)
        {
            // Levels outside 0 to 20, negatives included, change nothing, leaving every goal white
            // and its active state as the scene set it.
            default:
                break;
            // Levels 0 and 1 have identical settings: start and end active, the three stops
            // dimmed.
            case 0:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.renderer.material.color = new Color(0f,0f,0f,0.5f);
                sleepingPoint.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                repairShop.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                break;
            case 1:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                sleepingPoint.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                repairShop.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                break;
            // Levels 2 to 4 dim the ending and activate exactly one stop: gas station, then repair
            // shop, then sleeping point.
            case 2:
                startingPosition.SetActive(true);
                endingPosition.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                gasStation.SetActive(true);
                sleepingPoint.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                repairShop.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                break;
            case 3:
                startingPosition.SetActive(true);
                endingPosition.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                gasStation.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                sleepingPoint.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                repairShop.SetActive(true);

                break;
            case 4:
                startingPosition.SetActive(true);
                endingPosition.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                gasStation.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                sleepingPoint.SetActive(true);
                repairShop.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                break;
            // From level 5 on, cases combine several active goals; for example, level 11 activates
            // all but the repair shop, which is dimmed.
            case 5:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.SetActive(true);
                sleepingPoint.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                repairShop.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                break;
            case 6:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                sleepingPoint.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                repairShop.SetActive(true);
                break;
            case 7:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                sleepingPoint.SetActive(true);
                repairShop.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                break;
            case 8:
                startingPosition.SetActive(true);
                endingPosition.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                gasStation.SetActive(true);
                sleepingPoint.SetActive(true);
                repairShop.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                break;
            case 9:
                startingPosition.SetActive(true);
                endingPosition.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                gasStation.SetActive(true);
                sleepingPoint.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                repairShop.SetActive(true);
                break;
            case 10:
                startingPosition.SetActive(true);
                endingPosition.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                gasStation.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                sleepingPoint.SetActive(true);
                repairShop.SetActive(true);
                break;
            case 11:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.SetActive(true);
                sleepingPoint.SetActive(true);
                repairShop.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                break;
            case 12:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.SetActive(true);
                sleepingPoint.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                repairShop.SetActive(true);
                break;
            case 13:
                startingPosition.SetActive(true);
                endingPosition.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                gasStation.SetActive(true);
                sleepingPoint.SetActive(true);
                repairShop.SetActive(true);
                break;
            case 14:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                sleepingPoint.SetActive(true);
                repairShop.SetActive(true);
                break;
            // Levels 15 to 18 repeat earlier layouts: 15 matches 10, 16 matches 13, 17 matches 7
            // and 18 matches 9.
            case 15:
                startingPosition.SetActive(true);
                endingPosition.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                gasStation.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                sleepingPoint.SetActive(true);
                repairShop.SetActive(true);
                break;
            case 16:
                startingPosition.SetActive(true);
                endingPosition.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                gasStation.SetActive(true);
                sleepingPoint.SetActive(true);
                repairShop.SetActive(true);
                break;
            case 17:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                sleepingPoint.SetActive(true);
                repairShop.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                break;
            case 18:
                startingPosition.SetActive(true);
                endingPosition.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                gasStation.SetActive(true);
                sleepingPoint.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
                repairShop.SetActive(true);
                break;
            // Level 19 activates all five goals and dims none.
            case 19:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.SetActive(true);
                sleepingPoint.SetActive(true);
                repairShop.SetActive(true);
                break;
            // Level 20 activates four goals and leaves the repair shop untouched, so it keeps the
            // white tint from Start and whatever active state the scene gave it.
            case 20:
                startingPosition.SetActive(true);
                endingPosition.SetActive(true);
                gasStation.SetActive(true);
                sleepingPoint.SetActive(true);
                break;
        }
    }
}
