/*
 * Shows the camera for the current level, switches to firBurgade_Cam after 10 seconds, then plays
 * CarAudio 18 seconds later. Update stops CarAudio on every frame while isSuccess is true.
 */
using UnityEngine;

public class CamerManager : MonoBehaviour {
    public GameObject firBurgade_Cam;
    public GameObject[] level_cam;
    public AudioSource CarAudio;
	// Use this for initialization
	void Start () {
        firBurgade_Cam.SetActive(false);
        CarAudio.Stop();
        // Level 1 maps to index 0, so level_cam needs at least currentLevel entries.
        level_cam[GlobalConstant.Global.currentLevel-1].SetActive(true);
        Invoke("SecondCameOn", 10);
    }
	
    void SecondCameOn()
    {
        level_cam[GlobalConstant.Global.currentLevel - 1].SetActive(false);
        firBurgade_Cam.SetActive(true);
        Invoke("OffSound",18);
    }
	// Update is called once per frame
	void Update () {
		if(GlobalConstant.Global.isSuccess == true)
        {
            CarAudio.Stop();
        }
	}
    void OffSound()
    {
        
            CarAudio.Play();
        }
}
