/*
 * Drops the meteor prefab at height altura above the centre of the tile the god-role player is on,
 * unless the generator marks that tile untouchable.
 */
using UnityEngine;

public class GeneracionMeteorito : MonoBehaviour {
	public GameObject Meteoro;
	public float altura = 5.0f;
	private GeneradorTile m_generador;
	private GameManager m_manager;

	// Use this for initialization
	void Start () {
		m_generador = GameObject.Find("GeneradorMundo").GetComponent<GeneradorTile>();
		m_manager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	public void spawnMeteoro()
	{
		if (!m_generador.esIntocable (m_manager.GetGodPlayer ().transform)) {
			Vector2 actual = m_generador.getTile (m_manager.GetGodPlayer ().transform);
			// Flooring the fractional tile coordinates and converting them back gives the tile's
			// centre, wherever the player stands inside it.
			Vector2 posicion = m_generador.getTilePosition (Mathf.FloorToInt (actual.x), Mathf.FloorToInt (actual.y));
			Vector3 destino = new Vector3 (posicion.x, altura, posicion.y);
			Debug.Log ("asdfasdfasdfasfasdfasdfa->" + destino);
			Instantiate (Meteoro, destino, Quaternion.identity);
		}
	}
}
