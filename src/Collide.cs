/*
 * Ends the run when this body collides with an object tagged Ground: it stores GameOver in the
 * preference and loads that scene.
 */
using UnityEngine;

public class Collide : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {

	}
	void OnCollisionEnter (Collision col) {
	  if(col.gameObject.tag == "Ground")
		  {
			  
			  Debug.Log("Ground "+ col.gameObject.name);
			  		PlayerPrefs.SetString("GameOver", "GameOver");
					Application.LoadLevel("GameOver");
		  }
	}
}
