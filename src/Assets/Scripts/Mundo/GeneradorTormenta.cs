/*
 * Spawns the storm prefab three units above the god-role player and destroys it after m_segundos
 * seconds.
 */
using UnityEngine;

public class GeneradorTormenta : MonoBehaviour {
	public GameObject Tormenta;
	public float m_segundos = 5.0f;
	private GeneradorTile m_generador;
	private GameManager m_manager;
	private GameObject instanciado;

	// Use this for initialization
	void Start () {
		m_generador = GameObject.Find("GeneradorMundo").GetComponent<GeneradorTile>();
		m_manager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
	public void spawnTormenta () 
	{
		Vector3 player = m_manager.GetGodPlayer ().transform.position;
		// Only the latest storm is kept in instanciado; each storm expires on its own timer.
		instanciado = Instantiate (Tormenta, player + new Vector3(0, 3, 0), Quaternion.identity) as GameObject;
		Destroy (instanciado, m_segundos);
	}
}
