/*
 * Calls KillPlayer when the GameManager's human player enters this trigger; the GameManager is
 * looked up by name when none is assigned in the inspector.
 */
using UnityEngine;

public class KillTrigger : MonoBehaviour {

    public GameObject _gameManager;

	// Use this for initialization
	void Start () 
    {
        if (_gameManager == null)
        {
            _gameManager = GameObject.Find("GameManager");
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == _gameManager.GetComponent<GameManager>().GetHumanPlayer())
        {
            _gameManager.GetComponent<GameManager>().KillPlayer();
        }
        
    }
}
