/*
 * Each time the current human-role player enters this trigger, the tile generator appends more
 * world; any other collider is ignored.
 */
using UnityEngine;

public class AumentoMundo : MonoBehaviour {

	private GameObject _gameManager;
	private GameObject _generator;

	// Use this for initialization
	void Start () {
		_gameManager = GameObject.Find ("GameManager");
		_generator = GameObject.Find ("GeneradorMundo");
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == _gameManager.GetComponent<GameManager>().GetHumanPlayer())
		{
			_generator.GetComponent<GeneradorTile>().generarMundo();
		}
	}
}
