using UnityEngine;

/// <summary>
/// Camera that follows the "pla" object and stays within fixed bounds.
/// </summary>
public class CameraMove : MonoBehaviour {
	public GameObject pla;
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		pla = GameObject.FindGameObjectWithTag("pla");// Tim tag player
		// The max step of 30 usually snaps straight to the target, and the z value is kept.
		transform.position = Vector3.MoveTowards(transform.position,new Vector3(pla.transform.position.x,pla.transform.position.y,transform.position.z), 30f);
		// The clamp keeps the camera within x of ±31 and y of 0.3 to 10.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -31f, 31f),Mathf.Clamp(transform.position.y,0.3f,10f), transform.position.z);
	}
}
