/*
 * Shows one car at a time among the first two children of the Main Camera and spins it. carID is
 * 1-based, so the child index is carID-1, and each change is written to the CarID preference.
 * Select stores the zero-based index in GameConstants.selectedCart and loads the next scene.
 */
using UnityEngine;

public class CarSelection : MonoBehaviour 
{
	public AudioSource buttonClick;
	private int carID = 1;
	public GameObject music;

	void Start () 
	{
		if (GameConstants.sound == 1) {
			music.SetActive (true);
		} else if (GameConstants.sound == 0) {
			music.SetActive (false);
		}
		
		SetDefaultCar();// To Select default car
	}
	
	void Update () 
	{
		RotateCar();
	}
	
	void SetDefaultCar()
	{
		GameObject.Find("Main Camera").transform.GetChild(carID-1).gameObject.SetActive(true);
        PlayerPrefs.SetInt("CarID", carID);
	}
	
	void RotateCar()
	{
		GameObject.Find("Main Camera").transform.GetChild(carID-1).Rotate(0, Time.deltaTime*90, 0);
	}
	
	public void OnNext()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		// Caps carID at 2: from 1 it becomes 2, which hides child 0 (carID-2) and shows child 1.
		if(carID < 2)
		{
			carID++;
			GameObject.Find("Main Camera").transform.GetChild(carID-2).gameObject.SetActive(false);
			GameObject.Find("Main Camera").transform.GetChild(carID-1).gameObject.SetActive(true);
			PlayerPrefs.SetInt("CarID", carID);
		}
	}
	
	public void OnPrev()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		if(carID > 1)
		{
			carID--;
			// After the decrement, carID equals the index of the car that was showing, so from 2
			// it hides child 1 and shows child 0.
			GameObject.Find("Main Camera").transform.GetChild(carID).gameObject.SetActive(false);
			GameObject.Find("Main Camera").transform.GetChild(carID-1).gameObject.SetActive(true);
			PlayerPrefs.SetInt("CarID", carID);
		}
	}
	
	public void OnBack()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		Application.LoadLevel(Application.loadedLevel-1);
	}
	
	public void OnSelect()
	{
		if (GameConstants.sound == 1) {
			buttonClick.Play ();
		}
		
		GameConstants.selectedCart  = carID-1;
		Application.LoadLevel(Application.loadedLevel+1);
	}
}
