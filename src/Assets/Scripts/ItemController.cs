using UnityEngine;

public class ItemController : MonoBehaviour {
	public float rotationSpeed;
	
	// Update is called once per frame
	void Update () {
		// Degrees per second about the local up axis, independent of frame rate.
		transform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);
	}
}
