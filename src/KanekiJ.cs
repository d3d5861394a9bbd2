using UnityEngine;

/// <summary>
/// Holds no state, and both Unity messages are empty, so it has no effect when attached.
/// </summary>
public class KanekiJ : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

    }
}
