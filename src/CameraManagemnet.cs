/*
 * Holds scene references for cameras, colliders, point objects, a rigidbody and point generators,
 * exposed to the Inspector; Start and Update do nothing.
 */
using UnityEngine;
using GlobalConstant;

public class CameraManagemnet : MonoBehaviour {

	public GameObject camera1;
	public GameObject camera2;
	public GameObject camera3,StopCollider;
	public GameObject[] wordan;
	GameObject[] people;
	public Rigidbody p_rig;
	public GameObject[] Points;
	public GameObject HospitalCamera,GameOn;
	public GeneratePoints[] generatePoints;


	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
