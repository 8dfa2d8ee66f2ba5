using UnityEngine;

public class SpeedController : MonoBehaviour {

    public float _speedRunning = 7.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Keeps y and z, moves to posX and sets a constant +x velocity of _speedRunning; requires a
    /// Rigidbody.
    /// </summary>
    public void StartAtPosition(float posX)
    {
        transform.position = new Vector3(posX, transform.position.y, transform.position.z);
        transform.rigidbody.velocity = new Vector3(_speedRunning, 0.0f, 0.0f);
    }
}
