/*
 * Freezes the player's car when it enters this trigger and drives a water spray from shared
 * GlobalConstant flags. Start clears startwater and ThroughWater. A Player-tagged collider sets
 * ThroughWater and makes the car kinematic. Update turns the spray on and the camera off on every
 * frame that startwater is set.
 */
using UnityEngine;

public class StopPoint : MonoBehaviour
{
    private GameObject player;
    public Rigidbody car;
    public GameObject rcccamera;
    public GameObject waterspray;
    public UnityStandardAssets.Utility.ParticleSystemDestroyer Particals;
    public UnityStandardAssets.Effects.ParticleSystemMultiplier SystemMultiplier;
    public float timeLeft = 10.0f;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        GlobalConstant.Global.startwater = false;
        GlobalConstant.Global.ThroughWater = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            
            // Kinematic takes the car out of physics, so it halts at this point.
            car.isKinematic = true;
            GlobalConstant.Global.ThroughWater = true;
            Particals.stopTime = GlobalConstant.Global.firStopTime;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalConstant.Global.startwater)
        {
            waterspray.SetActive(true);
            rcccamera.SetActive(false);
            // This is reassigned every frame while startwater holds, so a later change to
            // firStopTime is picked up.
            Particals.GetComponent<UnityStandardAssets.Utility.ParticleSystemDestroyer>().stopTime = GlobalConstant.Global.firStopTime;
        }

    }
    void LevelUp()
    {
       
    }
}
