using UnityEngine;

/// <summary>
/// On LevelManager. Child levelNumber-1 holds that level's objectives (pick and drop points) in
/// order. The player reaches the next one by coming within reach, which switches it off. Reaching
/// the last one ends the run with "LevelComplete", running out of time first with "Time'sUp".
/// </summary>
public class TargetObjectives : MonoBehaviour
{
	public float reach = 2f;
	public float levelTime = 60f;
	Transform objectives;

	void Start () {
		objectives = transform.GetChild (GameConstants.levelNumber - 1);
		objectives.gameObject.SetActive (true);
	}

	void Update () {
		levelTime -= Time.deltaTime;
		Transform next = getNextObjective ();
		if (Vector3.Distance (GameObject.FindWithTag ("Player").transform.position, next.position) <= reach) {
			next.gameObject.SetActive (false);
			if (getNextObjective () == null) {
				EndRun ("LevelComplete");
			}
		} else if (levelTime <= 0) {
			EndRun ("Time'sUp");
		}
	}

	/// <summary>The first objective not yet reached, or null when all are.</summary>
	public Transform getNextObjective () {
		for (int i = 0; i < objectives.childCount; i++) {
			if (objectives.GetChild (i).gameObject.activeSelf) {
				return objectives.GetChild (i);
			}
		}
		return null;
	}

	// Ends the run as Collide does: GameOver reads the result.
	void EndRun (string result) {
		PlayerPrefs.SetString ("GameOver", result);
		Application.LoadLevel ("GameOver");
	}
}
