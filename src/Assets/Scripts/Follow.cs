using UnityEngine;

public class Follow : MonoBehaviour {
	public GameObject _target;
	public float _distance = 35;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// With a null target, as after KillPlayer, the object stops moving.
		if (_target) {
			transform.position = new Vector3 (_target.transform.position.x - _distance, transform.position.y, transform.position.z);
		}
	}

	public void ChangeTarget(GameObject target){
		_target = target;
	}
}
