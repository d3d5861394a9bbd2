using UnityEngine;

/// <summary>
/// Removes this object as soon as either static health value reaches zero.
/// </summary>
public class HuyDk : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (HealthPla.Mau <= 0 || HealthEne.Mau <= 0) {
			Destroy (gameObject);
		}
	}
}
