/*
 * Loads the scene named in nameScene on RunAction, and also in any frame where either player's
 * fire axis is nonzero.
 */
using UnityEngine;

public class ExitTutorial : MonoBehaviour {

    public string nameScene;
    public ExitTutorial () { }
    public void RunAction()
    {
        Debug.Log("Load " + nameScene);
        Application.LoadLevel(nameScene);
    }

    void Update()
    {
        if (Input.GetAxisRaw("Fire1P1") != 0)
        {
            RunAction();
        }
        if (Input.GetAxisRaw("Fire1P2") != 0)
        {
            RunAction();
        }
    }
}
