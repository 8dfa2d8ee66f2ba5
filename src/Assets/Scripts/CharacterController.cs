/*
 * Forwards jump, landing and death events to the Animator on the same object, either as a bool
 * parameter or as triggers.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour {
	private Animator anim;

	// Use this for initialization
	void Awake () {
		anim = GetComponent<Animator>();
	}

    public void setJumping(bool g)
    {
        anim.SetBool("isJumping", g);
    }

    public void Jump()
    {
        anim.SetTrigger("Jump");
    }

    public void Ground()
    {
        anim.SetTrigger("Ground");
    }

	public void MuereInsensato(){
        anim.SetTrigger("Death");
	}
}
