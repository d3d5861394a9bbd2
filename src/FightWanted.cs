/*
 * Spawns the fighters picked in three saved settings at the Sum point, then adds a matching
 * controller object. k picks from play and Contr, and n and p pick from playy. All three are
 * counted from one, and 0 means none for n and p.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FightWanted : MonoBehaviour {
	public int k;
	public int n;
	public int p;
	public GameObject[] play;
	public GameObject[] playy;
	public GameObject[] Contr;
	public Transform Sum;
	// Use this for initialization
	void Start () {
		k = PlayerPrefs.GetInt ("pla1");
		n = PlayerPrefs.GetInt ("pla11");
		p = PlayerPrefs.GetInt ("pla111");

		StartCoroutine (Summon());
	}

	IEnumerator Summon(){
		yield return new WaitForSeconds(0.2f);
		// The spawn takes Sum's x and y but keeps the prefab's own z. k must be at least 1 because
		// it is used as k-1, so k = 2 picks play[1].
		Instantiate (play [k-1], new Vector3 (Sum.transform.position.x, Sum.transform.position.y, play[k-1].transform.position.z), Quaternion.identity);
		if (n > 0) {
			Instantiate (playy [n - 1], new Vector3 (Sum.transform.position.x, Sum.transform.position.y, playy [n - 1].transform.position.z), Quaternion.identity);

		}
		if (p > 0) {
			Instantiate (playy [p - 1], new Vector3 (Sum.transform.position.x, Sum.transform.position.y, playy [p - 1].transform.position.z), Quaternion.identity);
		}
		yield return new WaitForSeconds(2f);
		// The controller appears two seconds after the fighters, at the position stored in its
		// prefab.
		Instantiate (Contr [k-1], Contr[k-1].transform.position, Quaternion.identity);
	}
}
