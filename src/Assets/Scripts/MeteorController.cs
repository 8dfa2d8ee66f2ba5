/*
 * On any collision, removes the trail, spawns an explosion and numeroItems fragments that each
 * destroy themselves after timeVida seconds, kills the player if it was the object hit, and
 * destroys the meteor.
 */
using UnityEngine;

public class MeteorController : MonoBehaviour {

	public GameObject Estela;
	public GameObject ExplosionPrefab;
	public GameObject MiniPrefab;
    public float timeVida = 2.0f;
    public int numeroItems = 10;
    void OnCollisionEnter(Collision col)
	{
		Destroy(Estela.gameObject);
		Instantiate(ExplosionPrefab, transform.position, ExplosionPrefab.transform.rotation);

        // GameManager is looked up by name on every impact.
        GameManager gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        if (col.gameObject == gm.GetHumanPlayer())
        {
            gm.KillPlayer();
        }
        for (int i = 0; i < numeroItems; i++)
        {
            GameObject itemReference = Instantiate(MiniPrefab, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
            Destroy(itemReference, timeVida);
        }
        Destroy(gameObject);
	}
}
