/*
 * On start, spawns one ray and pushes it along negative x, with force equal to speed times 1000
 * times fixedDeltaTime.
 */
using UnityEngine;

public class RayLauncher : MonoBehaviour {

    public GameObject RayPrefab;
    public float speed;
    // Use this for initialization
    void Start () {

        GameObject rayClone = Instantiate(RayPrefab, transform.position, transform.rotation) as GameObject;

        speed *= 1000;

        rayClone.rigidbody.AddForce(Vector3.right * -1 * speed * Time.fixedDeltaTime);
    }
}
