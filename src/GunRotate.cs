using UnityEngine;

/// <summary>
/// Spins the gun barrel about its own forward axis while enabled.
/// </summary>
public class GunRotate : MonoBehaviour {
    public float speed = 720f;

	void Update () {
        transform.localEulerAngles += new Vector3(0, 0, speed * Time.deltaTime);
	}
}
