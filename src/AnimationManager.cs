/*
 * Switches a police character's legacy Animation component between walk, run and fire clips, plays
 * a sound alongside the other character's own animation, and announces through a static event that
 * the police animation has finished.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour {
    public GameObject policeMan;
    public AnimationClip runAnimation;
    public AnimationClip walkAnimation;
    public AnimationClip fireAnimation;
    public AudioSource audioSource;
    public Animation policeAnimationComponent;

    public GameObject theif;

    public static event System.Action PoliceAnimationFinished;

    void Start () {

    }
	
	void Update () {
	
	}

    public void WalkAnimation()
    {
        // Stopping first and then assigning the clip makes the parameterless Play start the newly
        // assigned clip.
        policeAnimationComponent.Stop();
        policeAnimationComponent.clip = walkAnimation;
        policeAnimationComponent.Play();
    }

    public void RunANimation()
    {
        policeAnimationComponent.Stop();
        policeAnimationComponent.clip = runAnimation;
        policeAnimationComponent.Play();
    }

    public void FireAnimation()
    {
        policeAnimationComponent.Stop();
        policeAnimationComponent.clip = fireAnimation;
        policeAnimationComponent.Play();
    }

    public void HandsUpAnimation()
    {
        audioSource.Play();
        theif.GetComponent<Animation>().Play();
    }

    public void EndANimationFinished()
    {
        // Skips raising the event when nobody has subscribed, since invoking a null delegate would
        // throw.
        if (PoliceAnimationFinished != null)
        {
            PoliceAnimationFinished();
        }
    }
}
