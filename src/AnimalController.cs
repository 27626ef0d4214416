using UnityEngine;

/// <summary>
/// Moves the animal with its CharacterController. The touch handlers below set yaxis and xaxis, and
/// Update applies them every frame, xaxis together with the Horizontal axis.
/// </summary>
public class AnimalController : MonoBehaviour {
 
	private float xaxis;
	public float yaxis;
	public float rotationSpeed;
	public float movementSpeed;
	CharacterController cController;
	Animation animation;
	
	// Use this for initialization
	void Start () {
		cController = transform.GetComponent<CharacterController>();
		animation = transform.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.up * (xaxis + Input.GetAxis("Horizontal")) * rotationSpeed * Time.deltaTime, Space.World);
		// SimpleMove ignores the y component and adds gravity itself. A yaxis of 1 moves forward,
		// -1 moves backward and 0 stops.
		cController.SimpleMove(transform.TransformDirection(Vector3.forward) * yaxis * movementSpeed);	
		
	}
	
	/// <summary>
	/// Plays the looping Run clip. Releasing either direction button sets yaxis to 0 and goes back
	/// to Idled.
	/// </summary>
	public void onPressForwardDown() {
		yaxis = 1f;
		animation.clip = animation.GetClip("Run");
		animation.Play();
		gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;
	}
	public void onPressForwardUp() {
		yaxis = 0f;
		animation.Stop();
		animation.clip = animation.GetClip("Idled");
		animation.Play();
	}
	
	public void onPressBackwardDown() {
		yaxis = -1f;
		animation.clip = animation.GetClip("Run");
		animation.Play();
		gameObject.GetComponent<Animation>().wrapMode = WrapMode.Loop;
	}
	
	public void onPressBackwardUp() {
		yaxis = 0f;
		animation.Stop();
		animation.clip = animation.GetClip("Idled");
		animation.Play();
	}

	public void onPressLeftDown() {
		xaxis = -1f;
	}
	
	public void onPressLeftUp() {
		xaxis = 0f;
	}
	
	public void onPressRightDown() {
		xaxis = 1f;
	}
	
	public void onPressRightUp() {
		xaxis = 0f;
	}
}
