using UnityEngine;

/// <summary>
/// Component with empty Start and Update; it keeps no state.
/// </summary>
public class Ctr36_36 : MonoBehaviour {

	// Use this for initialization
	void Start () {

    }

    // Update is called once per frame
    void Update () {
		
	}
}
