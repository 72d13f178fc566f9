/*
 * Shows a short scripted run of caller messages on a UI panel once the current level is between 1
 * and 15. Update polls GlobalConstant.Global.currentLevel every frame and, on the first frame it
 * falls in that range, queues three delayed Invoke calls and sets JustIstTime so they are queued
 * only once. The invoked methods then take turns on CallerText and TxtPanel: the first shows the
 * panel, the next two replace its text, and the last one schedules FalsePanel to hide everything.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfficerHelpLine : MonoBehaviour {

	public Text CallerText;
	public GameObject TxtPanel;
	/// <summary>
	/// Stays false until the first frame with a level from 1 to 15 and is never reset here, so each
	/// component instance plays the sequence at most once.
	/// </summary>
	bool JustIstTime;

	void Start () {
		// Keeps the panel hidden until FirstTimeCallerText opens it 10 seconds after scheduling.
		TxtPanel.SetActive(false);
	}
	
	void Update () {
		// All fifteen blocks do the same thing; a level of 0 or above 15 schedules nothing. Only
		// this level-1 block also hides the panel again.
		if (GlobalConstant.Global.currentLevel == 1) {
			if (!JustIstTime) {
				// Each delay counts from this frame, not from the previous call, so the messages
				// change at 10, 14 and 16 seconds and FalsePanel runs at 17.
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
				TxtPanel.SetActive(false);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 2) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 3) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 4) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 5) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 6) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 7) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 8) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 9) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 10) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 11) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 12) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 13) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

		if (GlobalConstant.Global.currentLevel == 14) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}
		if (GlobalConstant.Global.currentLevel == 15) {
			if (!JustIstTime) {
				Invoke ("FirstTimeCallerText", 10f);
				Invoke ("SecondTimeCallerText1", 14f);
				Invoke ("SecondTimeCallerText2", 16f);
			}
			JustIstTime = true;
		}

	}

	void FirstTimeCallerText(){
		// Invoke finds these methods by their string names, so renaming one means changing every
		// matching Invoke string.
		CallerText.text = "Ok We got the address.";
		TxtPanel.SetActive (true);
	}

	void SecondTimeCallerText1(){
		CallerText.text = "We are there in few minutes.";
	}

	void SecondTimeCallerText2(){
		CallerText.text = "Thanks to Inform.";
		// Gives the last message one second on screen before the panel closes.
		Invoke ("FalsePanel",1f);
	}

	void FalsePanel(){
		// Hides the text object and the panel. FirstTimeCallerText turns the panel back on but
		// never reactivates the text object.
		CallerText.gameObject.SetActive (false);
		TxtPanel.SetActive (false);
	}
}
