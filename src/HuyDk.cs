using UnityEngine;

/// <summary>
/// Removes this object as soon as either static health value reaches zero.
/// </summary>
public class HuyDk : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (HelPla.Mau <= 0 || HelEne.Mau <= 0) {
			Destroy (gameObject);
		}
	}
}
