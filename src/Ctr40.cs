using UnityEngine;

/// <summary>
/// Holds no state, and Start and Update do nothing, so attaching it changes nothing.
/// </summary>
public class Ctr40 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
    }
}
