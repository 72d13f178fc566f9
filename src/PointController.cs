using UnityEngine;

public class PointController : MonoBehaviour {

	public GameObject[] genPoints;

	/// <summary>
	/// Runs on every activation; each entry needs a GeneratePoints component.
	/// </summary>
	void OnEnable () {
		for(int i = 0; i<=genPoints.Length - 1; i++){
			genPoints[i].GetComponent<GeneratePoints>().enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
