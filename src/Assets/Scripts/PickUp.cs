/*
 * Its tag names a power: when the human player touches it, that power's count rises by one, the
 * player's audio plays and the pickup is destroyed.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {
    GameObject _gameManager;
	// Use this for initialization
	void Start () {
        _gameManager = GameObject.FindGameObjectWithTag("GameManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject == _gameManager.GetComponent<GameManager>().GetHumanPlayer())
        {
            other.gameObject.GetComponent<Player>().GainPower(gameObject.tag);
            other.gameObject.audio.Play();
            Destroy(gameObject);
        }
        
    }
}
