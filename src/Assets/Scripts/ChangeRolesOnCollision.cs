/*
 * When the player currently holding the human role leaves this object's trigger, this turns off
 * the collider on the RoleChanger child. It then has the GameManager swap the players' roles and
 * asks the world generator to add another stretch of tiles.
 */
using UnityEngine;

public class ChangeRolesOnCollision : MonoBehaviour {

    private GameObject _gameManager;
    private GameObject _generadorMundo;


	// Use this for initialization
	void Start () {
        // Both objects are looked up by tag once in Start, so they must exist when the scene
        // starts.
        _gameManager = GameObject.FindGameObjectWithTag("GameManager");
		_generadorMundo = GameObject.FindGameObjectWithTag("GeneradorMundo");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == _gameManager.GetComponent<GameManager>().GetHumanPlayer())
        {
            Debug.Log("trigger entered");
            transform.FindChild("RoleChanger").collider.enabled = false;
            _gameManager.GetComponent<GameManager>().ChangeRoles();

			_generadorMundo.GetComponent<GeneradorTile> ().generarMundo ();
        }
    }
}
