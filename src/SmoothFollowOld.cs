using UnityEngine;

/// <summary>
/// Camera follower. Stays behind target at distance and height and looks at it, so it turns with
/// the target when CartManager turns that round for reversing.
/// </summary>
public class SmoothFollowOld : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;

	void LateUpdate () {
		transform.position = target.position - target.TransformDirection (Vector3.forward) * distance + Vector3.up * height;
		transform.LookAt (target.position);
	}
}
