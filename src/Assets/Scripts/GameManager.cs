/*
 * Owns the two players and decides which plays the human and which the god: player 1 is the human
 * exactly when its HumanPlayer component is enabled. At start it places both players at spawn
 * points from the tile generator, gives both role scripts the starting lane and starts the speed
 * controller between them. ChangeRoles swaps every role-specific setting, and KillPlayer ends the
 * round. Escape loads the Menu scene and the Restart button reloads the Game scene.
 */
using System;
using UnityEngine;

public class GameManager : MonoBehaviour {
    public GameObject _player1;
    public GameObject _player2;
    public GameObject _generator;
    public GameObject _speedController;
    public string _godLayer = string.Empty;
    public string _humanLayer = string.Empty;
    public int    _initialCarril;
    public float _offsetWhenChanging = 2f;

    public GameObject AudioManager;

	public GUIText gameOverMsg;
	public GameObject mainCamera;
	// Use this for initialization
	void Start () {
        // The two spawn points lie in the starting lane, five tiles apart along x; index 0 goes to
        // player 1.
        Vector3[] playerPositions = _generator.GetComponent<GeneradorTile>().calcularPuntoSpawn(_initialCarril);
        // Half the box height lifts each player so that a box centred on its pivot rests on y = 0;
        // the cast throws if the collider is not a BoxCollider.
        playerPositions[0].y = ((BoxCollider)_player1.collider).size.y / 2;
        playerPositions[1].y = ((BoxCollider)_player2.collider).size.y / 2;
        _player1.transform.position = playerPositions[0];
        _player2.transform.position = playerPositions[1];

        // Both role scripts on both players get the lane, so whichever script is enabled after a
        // later swap starts from a known lane.
        _player1.GetComponent<HumanPlayer>().SetCarril(_initialCarril);
        _player1.GetComponent<GodPlayer>().SetCarril(_initialCarril);
        _player2.GetComponent<HumanPlayer>().SetCarril(_initialCarril);
        _player2.GetComponent<GodPlayer>().SetCarril(_initialCarril);

        // This adds half the gap to player 1's x. For example, x values 1 and 11 give 10/2 + 1 =
        // 6, the midpoint while player 1 is behind.
        _speedController.GetComponent<SpeedController>().StartAtPosition(Math.Abs(playerPositions[0].x - playerPositions[1].x) / 2 + playerPositions[0].x);
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel("Menu");
        }
		
        if(Input.GetButtonDown("Restart")){
			Application.LoadLevel("Game");
		}
	}

    public void movePlayers(Vector3[] positions)
    {
        _player1.transform.position = positions[0];
        _player2.transform.position = positions[1];
    }

    public GameObject GetHumanPlayer()
    {
        if (_player1.gameObject.GetComponent<HumanPlayer>().enabled)
        {
            return _player1;
        }
        else
        {
            return _player2;
        }
    }

    public GameObject GetGodPlayer()
    {
        if (GetHumanPlayer() == _player1)
        {
            return _player2;
        }
        else
        {
            return _player1;
        }
    }

    /// <summary>
    /// The two branches mirror each other. Each swaps the enabled role scripts, Player.isGod,
    /// layer, the Y freeze, the Spotlight and Soul children, and then the positions.
    /// </summary>
    public void ChangeRoles()
    {
        Debug.Log("Change Roles P1");
        if (GetHumanPlayer() == _player1)
        {
            _player1.GetComponent<HumanPlayer>().enabled = false;
            _player1.GetComponent<Player>().isGod = true; 
            _player1.GetComponent<GodPlayer>().enabled = true;

            _player2.GetComponent<Player>().isGod = false;
            _player1.layer = LayerMask.NameToLayer(_godLayer);
            // OR and AND-NOT change only the Y-position bit, so the new god keeps a fixed height
            // while the new human can jump and fall, and the other constraints stay as they were.
            _player1.rigidbody.constraints = _player1.rigidbody.constraints | RigidbodyConstraints.FreezePositionY;

            _player2.rigidbody.constraints = _player2.rigidbody.constraints & ~RigidbodyConstraints.FreezePositionY;
            _player2.layer = LayerMask.NameToLayer(_humanLayer);
            _player2.GetComponent<HumanPlayer>().enabled = true;
            _player2.GetComponent<GodPlayer>().enabled = false;

            // Disable Spotlights
            _player1.transform.FindChild("Spotlight").gameObject.SetActive(true);
            _player2.transform.FindChild("Spotlight").gameObject.SetActive(false);

            // Enable Souls
            _player1.transform.FindChild("Soul").gameObject.SetActive(false);
            _player2.transform.FindChild("Soul").gameObject.SetActive(true);

            // The old position is saved first because player 1 moves before player 2 is placed
            // from it. For example, with P1 at x 10, P2 at x 20 and offset 2, P1 goes to 22 and P2
            // goes to 12, raised by 1, both in the initial lane.
            Vector3 oldP1Position = _player1.transform.position;
			float zP1 = _generator.GetComponent<GeneradorTile>().posicionZCarril(_initialCarril);
			_player1.transform.position = new Vector3(_player2.transform.position.x  + _offsetWhenChanging, _player2.transform.position.y, zP1);
            _player1.GetComponent<GodPlayer>().SetCarril(_initialCarril);

			_player2.transform.position = new Vector3(oldP1Position.x + _offsetWhenChanging, oldP1Position.y + 1, zP1);
            _player2.GetComponent<HumanPlayer>().SetCarril(_initialCarril);
        }
        else
        {
            _player2.GetComponent<HumanPlayer>().enabled = false;
            _player2.GetComponent<Player>().isGod = true;
            _player2.GetComponent<GodPlayer>().enabled = true;

            _player1.GetComponent<Player>().isGod = false;

            _player2.layer = LayerMask.NameToLayer(_godLayer);
            _player2.rigidbody.constraints = _player2.rigidbody.constraints | RigidbodyConstraints.FreezePositionY;
            
            _player1.rigidbody.constraints = _player1.rigidbody.constraints & ~RigidbodyConstraints.FreezePositionY;
            _player1.layer = LayerMask.NameToLayer(_humanLayer);
            _player1.GetComponent<HumanPlayer>().enabled = true;
            _player1.GetComponent<GodPlayer>().enabled = false;

            _player2.transform.FindChild("Spotlight").gameObject.SetActive(true);
            _player1.transform.FindChild("Spotlight").gameObject.SetActive(false);

            _player2.transform.FindChild("Soul").gameObject.SetActive(false);
            _player1.transform.FindChild("Soul").gameObject.SetActive(true);

            Vector3 oldP2Position = _player2.transform.position;
			float zP2 = _generator.GetComponent<GeneradorTile>().posicionZCarril(_initialCarril);
			_player2.transform.position = new Vector3(_player1.transform.position.x + _offsetWhenChanging, _player1.transform.position.y , zP2);
            _player2.GetComponent<GodPlayer>().SetCarril(_initialCarril);
            _player1.transform.position = new Vector3(oldP2Position.x + _offsetWhenChanging, oldP2Position.y + 1, zP2);
            _player1.GetComponent<HumanPlayer>().SetCarril(_initialCarril);
        }
    }

	public float GetZCarril(int carril){
		return _generator.GetComponent<GeneradorTile> ().posicionZCarril (carril);
	}

	/// <summary>
	/// Shows the god's name as the winner, plays this object's sound, stops the AudioManager's
	/// audio, plays the human's death animation, disables its controls and stops the camera
	/// following.
	/// </summary>
	public void KillPlayer(){
		gameOverMsg.gameObject.SetActive (true);
		gameOverMsg.gameObject.guiText.text = GetGodPlayer ().name + " WINS!";
		audio.Play ();
		AudioManager.audio.Stop ();
		// The HumanPlayer must still be enabled here; if it were disabled first, GetHumanPlayer
		// could return the god.
		GetHumanPlayer ().GetComponentInChildren<CharacterController> ().MuereInsensato ();
		GetHumanPlayer ().GetComponent<HumanPlayer>().enabled = false;
		mainCamera.GetComponent<Follow> ().ChangeTarget (null);
	}
}
