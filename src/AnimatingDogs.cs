using UnityEngine;

/// <summary>
/// Plays a clip on this object's Animation every frame, choosing it from ac.yaxis. The idle clip is
/// started again only when it is not playing, so it is not held on its first frame.
/// </summary>
public class AnimatingDogs : MonoBehaviour {
	Animation animation;
	public AnimalController ac;
	// Use this for initialization
	void Start () {
		animation = transform.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
	 // The exact float comparisons work because the handlers assign only the literals 1, 0 and -1.
	 if(ac.yaxis == 1f) {
		animation.clip = animation.GetClip("Run");
		animation.Play();
		gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;	
	 }
	 
	 if(ac.yaxis == 0f && !animation.IsPlaying("Idled")) {
		animation.Stop();
		animation.clip = animation.GetClip("Idled");
		animation.Play();
	 }
	 if(ac.yaxis == -1f) {
		animation.clip = animation.GetClip("Run");
		animation.Play();
		gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;	
	 }
	}
}
