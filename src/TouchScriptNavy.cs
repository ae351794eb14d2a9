/*
 * Runs a gun view that is aimed by dragging and fired from an on-screen button, by touch or by
 * mouse and Space. Update sends touch phases and mouse state to OnTouchDown and OnTouchMoved, and
 * fires for every touch on the fire button. OnTouchMoved turns drag deltas into clamped yaw and
 * pitch, and casts a ray through the screen centre into the shared hit field. The hit field keeps
 * that result until the next OnTouchMoved, and firegun and the weapon aim both read it. Kills are
 * tallied in enemyCount, and checkLevelCompleteStatus compares it with the count for the current
 * level before showing gameOver.
 */
using UnityEngine;
using System.Collections;

public class TouchScriptNavy : MonoBehaviour 
{
	public GameObject gunfront;
	public GameObject heli;
	public AudioClip blast;

	public Texture2D crosshair;
	private Texture2D selectedCrosshair;
	private Rect fireButtonRect;
	private Rect zoomButtonRect;
	private Rect crossHairRect;
	private bool isZoom;
	private bool isFiring;
	public Camera camera;
	
	public Texture2D fireButton;
	public Texture2D zoomButton;
	public GameObject Weapon;
	public ParticleSystem MuzzleFlash;
	private TouchScriptNavy script;
	private int enemyCount;
	public GameObject gameOver;
	public AudioClip machineGun;
	// Use this for initialization

	void Start () 
	{
		// Rects are in GUI space, where y grows downward, so subtracting from Screen.height puts
		// the button near the bottom-right corner.
		fireButtonRect = new Rect(Screen.width - Utils.getX(fireButton.width + 30),Screen.height - Utils.getY(fireButton.height + 45),Utils.getY(fireButton.width - 5),Utils.getY(fireButton.height - 5));
		zoomButtonRect = new Rect(Screen.width - Utils.getX(zoomButton.width + 5),Screen.height - Utils.getY(zoomButton.height) - Utils.getY(160f),Utils.getY(zoomButton.width - 20),Utils.getY(zoomButton.height - 20));
		selectedCrosshair = crosshair;
		// Subtracting half the scaled size from the screen centre centres the crosshair, drawn at
		// 1/1.2 of its scaled texture size.
		crossHairRect = new Rect(Screen.width/2 - Utils.getX(selectedCrosshair.width)/2f/1.2f,Screen.height/2 - Utils.getY(selectedCrosshair.height)/2f/1.2f,Utils.getX(selectedCrosshair.width)/1.2f,Utils.getX(selectedCrosshair.height)/1.2f);
		
		MuzzleFlash.playbackSpeed = 1;
		
		
		
		// waitForGameOver disables this reference to stop input once the level ends.
		script = camera.GetComponent<TouchScriptNavy>();
	}

	/// <summary>
	/// A value of -1 means no finger is tracked; only a touch that begins while it is -1 starts
	/// aiming.
	/// </summary>
	int fingerid = -1; 
	// Update is called once per frame
	RaycastHit hit;
	Ray ray;
	void Update () 
	{
		isFiring = false;
		int count= Input.touchCount;
		// The ray goes through the viewport centre, under the crosshair. It is rebuilt every frame
		// but only cast in OnTouchMoved.
		ray = camera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		for( int i=0; i < count; i++ )
		{
			Touch t = Input.GetTouch(i); 
			// The break skips the remaining touches in this loop for the frame in which a tracked
			// touch begins.
			if( t.phase == TouchPhase.Began && fingerid == -1 )
			{
				fingerid = t.fingerId;
				Debug.Log("inside the touch begin " + t.fingerId + " is finger id ");
				OnTouchDown(t.position);
				break;
			}
			else if( t.phase == TouchPhase.Moved )
			{
				if( fingerid == t.fingerId)
				{
					Debug.Log("inside the touch moved " + t.fingerId + " is finger id ");
					OnTouchMoved(t.position);
				}
			}
			else if( t.phase == TouchPhase.Ended )
			{
				Debug.Log("inside the touch ended " + t.fingerId + " is finger id ");
				// Only the tracked finger's release frees tracking for a new touch.
				if(fingerid == t.fingerId)
				{
					fingerid = -1;
					OnTouchUp(t.position);
				}
				OnTouchUp(t.position);
			}
		}
		
		// This second pass fires for any touch inside the fire button in any phase, so holding it
		// fires every frame.
		for( int i=0; i < count; i++ )
		{
			Touch t = Input.GetTouch(i); 
			if(isInBounds(fireButtonRect,t.position))
			{
				heli.audio.PlayOneShot(machineGun);
				isFiring = true;
				firegun(t.position);
			}
		}
		// Mouse and Space input are handled on every platform except the Windows web player.
		if(Application.platform != RuntimePlatform.WindowsWebPlayer)
		{
			if(Input.GetMouseButtonDown(0) ||  Input.GetKey(KeyCode.Space))
			{
				// This branch is reached with the button held past its first frame only when Space
				// is also held.
				if(Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
					OnTouchMoved(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
				else
					OnTouchDown(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
				Vector2 t = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				if(isInBounds(fireButtonRect,t) || Input.GetKey(KeyCode.Space))
				{
					isFiring = true;
					firegun(t);
				}
			}
			else if(Input.GetMouseButton(0))
			{
				OnTouchMoved(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
			}
			else
				OnTouchUp(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
		}
			
		// The weapon points at the last stored hit point, even when no touch moved this frame.
		if(hit.collider != null)
		{
			Weapon.transform.LookAt(hit.point);
		}
		
		checkLevelCompleteStatus();
	}
	
	IEnumerator aftertime(float time)
	{
		
		yield return new WaitForSeconds(time);
		// firegun enables GunRotate and starts this coroutine, so each shot spins it for half a
		// second.
		gunfront.GetComponent<GunRotate>().enabled = false;
	}
	
	void OnTouchDown (Vector2 touch)
	{
		this.sx = touch.x;
		this.sy = touch.y;
		
	}
	
	void firegun(Vector2 touch)
	{
		if(isInBounds(fireButtonRect,touch) ||  Input.GetKey(KeyCode.Space) )
		{
			gunfront.GetComponent<GunRotate>().enabled = true;
			StartCoroutine(aftertime(.5f));
			MuzzleFlash.Play(true);
			MuzzleFlash.audio.Play();
			
			// Destroy takes effect at the end of the frame, so the object can still be retagged.
			// The counter at basis[level - 1] is indexed from zero, so level 1 uses index 0.
			if(hit.collider != null && hit.collider.transform.tag == "Enemy")
			{
				GameObject.Destroy(hit.collider.gameObject);
				hit.collider.gameObject.tag = "x";
				GameConstants.basis[PlayerPrefs.GetInt("level") - 1]--;
				enemyCount++;
			}
			// The hit counter is one static shared by all cars. For example, two hits on one car
			// and one hit on another sets off the second car. Disabling its collider lets later
			// rays pass through.
			if(hit.collider != null && hit.collider.transform.tag == "Car")
			{
				Debug.Log("car hits");
				GameConstants.carhits++;
				if(GameConstants.carhits == 3)
				{
					heli.audio.PlayOneShot(blast);
					hit.collider.gameObject.transform.FindChild("Flame").gameObject.SetActive(true);
					hit.collider.gameObject.transform.FindChild("Arrow").gameObject.SetActive(false);
					hit.collider.gameObject.transform.FindChild("shotgunCartridge").gameObject.SetActive(false);
					hit.collider.gameObject.tag = "x";
					GameConstants.basis[PlayerPrefs.GetInt("level") - 1]--;
					GameConstants.carhits = 0;
					if(hit.collider.gameObject.GetComponent<BoxCollider>())
					hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
				}
			}
			// Jeeps follow the car rule but need 4 shared hits.
			if(hit.collider != null && hit.collider.transform.tag == "Jeep")
			{
				Debug.Log("jeep hits");
				GameConstants.jeethits++;
				if(GameConstants.jeethits == 4)
				{
					heli.audio.PlayOneShot(blast);
					hit.collider.gameObject.transform.FindChild("Flame").gameObject.SetActive(true);
					hit.collider.gameObject.transform.FindChild("Arrow").gameObject.SetActive(false);
					hit.collider.gameObject.transform.FindChild("shotgunCartridge").gameObject.SetActive(false);
					hit.collider.gameObject.tag = "x";
					GameConstants.basis[PlayerPrefs.GetInt("level") - 1]--;
					GameConstants.jeethits = 0;
					if(hit.collider.gameObject.GetComponent<BoxCollider>())
					hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
				}
			}
			// Small buildings need 10 shared hits and have no cartridge child to hide.
			if(hit.collider != null && hit.collider.transform.tag == "Building")
			{
				Debug.Log("smallbuilding  hits");
				GameConstants.smallbuildinghits++;
				if(GameConstants.smallbuildinghits == 10)
				{
					heli.audio.PlayOneShot(blast);
					hit.collider.gameObject.transform.FindChild("Flame").gameObject.SetActive(true);
					hit.collider.gameObject.transform.FindChild("Arrow").gameObject.SetActive(false);
					hit.collider.gameObject.tag = "x";
					GameConstants.basis[PlayerPrefs.GetInt("level") - 1]--;
					GameConstants.smallbuildinghits = 0;
					if(hit.collider.gameObject.GetComponent<BoxCollider>())
					hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
				}
			}
			// Big buildings need 20 shared hits.
			if(hit.collider != null && hit.collider.transform.tag == "BigBuilding")
			{
				Debug.Log("big building  hits");
				GameConstants.bigbuildinghits++;
				if(GameConstants.bigbuildinghits == 20)
				{
					heli.audio.PlayOneShot(blast);
					hit.collider.gameObject.transform.FindChild("Flame").gameObject.SetActive(true);
					hit.collider.gameObject.transform.FindChild("Arrow").gameObject.SetActive(false);
					hit.collider.gameObject.tag = "x";
					GameConstants.basis[PlayerPrefs.GetInt("level") - 1]--;
					GameConstants.bigbuildinghits = 0;
					if(hit.collider.gameObject.GetComponent<BoxCollider>())
					hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
				}
			}

		}
	}
	
	void OnTouchMoved (Vector2 touch)
	{
		selectedCrosshair = crosshair;
		if(Physics.Raycast(ray, out hit,float.PositiveInfinity))
		{
			if(hit.collider != null)
				Debug.DrawRay(ray.origin, hit.point - ray.origin);
		}
		if(!isInBounds(fireButtonRect,touch) && !isInBounds(zoomButtonRect,touch))
		{
			// sx and sy hold the previous position and become the delta here. For example, x going
			// from 100 to 135 gives 35 / 7 = 5 degrees of yaw.
			sx = touch.x - sx;
			sy = touch.y - sy;
			float pixelsPerDegree = 7;
			// At a field of view of exactly 30 neither branch runs, so the drag adds no rotation.
			if(Camera.main.fieldOfView > 30)
			{
				rotationY += sy / pixelsPerDegree;
				rotationX += sx / pixelsPerDegree;
			}
			else if(Camera.main.fieldOfView < 30)
			{
				pixelsPerDegree = 10;
				rotationY += sy / pixelsPerDegree;
			 rotationX += sx / pixelsPerDegree;
			}
			{
				// The allowed yaw range depends on which side the camera faces; pitch is limited
				// to 40 degrees either way.
				if(GameConstants.leftcamera)
				{
					rotationX = Mathf.Clamp (rotationX, -120, -30);
					rotationY = Mathf.Clamp (rotationY, -40, 40);
				}
				else
				{
					
					rotationX = Mathf.Clamp (rotationX, 30, 110);
					rotationY = Mathf.Clamp (rotationY, -40, 40);
				}
			}
			// Pitch is negated, so dragging upward tilts the view up.
			transform.localEulerAngles = new Vector3 (-rotationY, rotationX, 0);
			// The current position is stored so the next move yields a fresh delta.
			sx = touch.x;
			sy = touch.y;
		}
		else if(isInBounds(fireButtonRect,touch))
		{
			isFiring = true;
		}
	}
	
	bool isInBounds(Rect rect,Vector2 position)
	{
		// Input positions have their origin at the bottom-left, so y is flipped to match the GUI
		// rects. For example, on an 800-pixel screen a touch at y 50 becomes 750.
		Vector2 newLocation = new Vector2(position.x,Screen.height - position.y);
		return rect.Contains(newLocation);
	}
	
	void OnTouchUp (Vector2 touch)
	{
	}
	
	float sx,sy;
	float rotationX;
	float rotationY;
	
	void OnGUI()
	{
		if(GameConstants.ispuased)
		{
			{
				GUI.DrawTexture(fireButtonRect,fireButton);
				GUI.DrawTexture(crossHairRect,selectedCrosshair);
			}
		}
	}
	
	/// <summary>
	/// Returns the number of kills that ends the level: 2 for levels 4 and 9, 3 for level 12, and 1
	/// otherwise.
	/// </summary>
	int returnEnemyCount()
	{
		switch(PlayerPrefs.GetInt("level"))
		{
			case 4: return 2;
			case 9: return 2;
			case 12:return 3;
			default: return 1;
		}
	}
	 
	IEnumerator waitForEnemyToDelete(GameObject enemy)
	{
		yield return new WaitForSeconds(1.0f);
		enemy.SetActive(false);
	}
	
	void checkLevelCompleteStatus()
	{
		// This runs every frame, so while the counts are equal a new coroutine starts each frame
		// until the script is disabled.
		if(enemyCount == returnEnemyCount())
		{
			StartCoroutine(waitForGameOver());
		}
	}
	
	IEnumerator waitForGameOver()
	{
		yield return new WaitForSeconds(1.0f);
		script.enabled=false;
		gameOver.SetActive(true);
	}
	
	
}
