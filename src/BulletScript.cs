/*
 * Gives a bullet a two-second lifetime and plays a lay-down animation on whatever it triggers
 * into. Once one hit is counted, it hides the gun controls and shows game over after a second.
 */
using UnityEngine;
using System.Collections;

public class BulletScript : MonoBehaviour {
    private int enemyCount;
    public GameObject gameOver;
    public GameObject gunControls;
	// Use this for initialization
	void Start () {
        StartCoroutine(WaitForBulletDestroy());
	}
	
	// Update is called once per frame
	void Update () {
        if (enemyCount == 1)
        {
            StartCoroutine(WaitForGameOver());
        }
	}

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Trigger");
        other.gameObject.animation.CrossFade("From_standing_to_layDown");
        enemyCount++;
    }

    void OnCollisionEnter(Collision other)
    {
        Debug.Log("Collider");
    }
    
    IEnumerator WaitForBulletDestroy() 
    {
        yield return new WaitForSeconds(2);
        // Destroying the bullet also stops its running coroutines, so a game-over wait still
        // pending at the two-second mark never completes.
        Destroy(this.gameObject);
    }

    IEnumerator WaitForGameOver()
    {
        yield return new WaitForSeconds(1);
        gunControls.SetActive(false);
        gameOver.SetActive(true);
        Debug.Log("Timeup");
    }
}
