using UnityEngine;

public class CharacterManager : MonoBehaviour {

	public Animator Anim;
	public PatrolBehavior patrolBehavior;
	// Use this for initialization
	void Start () {
		// Calls CharChangeState by name after 20 seconds, so renaming it breaks this.
		Invoke("CharChangeState",20);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void CharChangeState()
	{
		Anim.SetBool("changeState",true);
		if(gameObject.tag == "FireMen")
		{
			patrolBehavior.enabled = true;
		}
	}
}
