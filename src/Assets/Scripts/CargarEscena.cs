/*
 * Logs and loads the scene named in nameScene when RunAction is called.
 */
using UnityEngine;

public class CargarEscena : MonoBehaviour {

    public string nameScene;

    public void RunAction()
    {
        Debug.Log("Load " + nameScene);
        Application.LoadLevel(nameScene);
    }
}
