/*
 * Turns this object each frame toward the transform that TargetObjectives returns as the next
 * objective, and hides it once that returns null.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    public TargetObjectives tObjectives;
    public Transform target;

    void Awake()
    {
        tObjectives = GameObject.Find("LevelManager").GetComponent<TargetObjectives>();
    }
    void Start()
    {
       
    }

    void Update()
    {
        target = tObjectives.getNextObjective();
		
        if(target != null) {		
		 transform.LookAt(target.position); // This'll rotate the arrow object only
        }else{
		   gameObject.SetActive(false);
		}
    }
}
