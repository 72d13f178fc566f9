/*
 * Deletes objects tagged "wordan" that enter this trigger and adds each to the shared global
 * destroy count, which Start resets to zero.
 */
using UnityEngine;

public class Destroyobject : MonoBehaviour 
{
	
	public Animator AnimNotifiy;
	bool isCount;
	void Start () 
	{
		GlobalConstant.Global.DestroyCount=0;
	}

	private void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "wordan")
		{
			Destroy(other.gameObject);
			GlobalConstant.Global.DestroyCount++;
			AddScore();
		}
	}
	void AddScore()
	{
		if(!isCount)
		{
			// Latches so that several hits within six seconds show the notification and set the
			// global stop flag only once.
			isCount=true;
			if(AnimNotifiy !=null)
			{
				AnimNotifiy.SetBool ("isCloseNotification",true);
			}
			
			GlobalConstant.Global.allThingsStop=true;
			Invoke ("Reset",6);
		}
	}
	void Reset()
	{
		isCount=false;
	}
	
	public void AnimationEvent(string name)
	{
		switch (name)
		{					  
		case "closeAnim":
			AnimNotifiy.SetBool ("isCloseNotification",false);
			break;
		}
	}
	
}
