using UnityEngine;

/// <summary>
/// Holds no state, and Start and Update do nothing, so attaching it changes nothing.
/// </summary>
public class KanekiH : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }
}
