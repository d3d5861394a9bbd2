/*
 * Once the shared value HealthPla.Mau reaches zero or below, waits two seconds and then shows the
 * thoat object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndFight : MonoBehaviour {
	public GameObject thoat;
	// Update is called once per frame
	void Update () {
		if (HealthPla.Mau <= 0f) {
			StartCoroutine(KetThuc());
		}
	}
	IEnumerator KetThuc(){
		yield return new WaitForSeconds(2f);
		thoat.SetActive (true);
	}
}
