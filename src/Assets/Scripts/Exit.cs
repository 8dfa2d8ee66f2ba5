/*
 * Logs and quits the application when RunAction is called.
 */
using UnityEngine;

public class Exit : MonoBehaviour {

    public Exit () { }
	public void RunAction () 
    {
        Debug.Log ("Exit");
        Application.Quit ();
	}
}
