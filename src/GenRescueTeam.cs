/*
 * ShowRescu enables the door Animator, hides controller and shows rescueController; nothing in
 * this class calls it.
 */
using UnityEngine;

public class GenRescueTeam : MonoBehaviour {

	public Animator DoorAnim;
	public GameObject controller,rescueController,carController,camera;
	void Start () {
		
	}
	void ShowRescu()
	{
		DoorAnim.enabled = true;
		controller.SetActive(false);
		rescueController.SetActive(true);

	}
	// Update is called once per frame
	void Update () {
		
	}
}
