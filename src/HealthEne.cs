/*
 * Keeps a health value and draws it as a bar scaled along x; the static damage calls send buffered
 * RPCs that subtract a frame-scaled amount on every peer.
 */
using UnityEngine;

public class HealthEne : MonoBehaviour {
	public float mauMax;
	public float ma;
	static public float  Mau;
	static NetworkView Net;
	// Use this for initialization
	void Start () {
		Mau = mauMax;
		Net = GetComponent<NetworkView> ();
	}
	
	// Update is called once per frame
	void Update () {
		ma = Mau;
		if (Mau >= 0) {
			// With mauMax 10 and Mau 5 the bar is half width.
			transform.localScale = new Vector3 (Mau / mauMax, 1, 1);
		} else {
			transform.localScale = new Vector3 (0, 1, 1);
		}
	}
	public static void TruMau(){
		Net.RPC ("TruMau1", RPCMode.AllBuffered, 1.5f*Time.deltaTime);
	}
	public static void TruNhiuMau(){
		Net.RPC("TruNhiuMau1",RPCMode.AllBuffered, 2.5f*Time.deltaTime);
	}
	[RPC]
	void TruMau1(float loss){
		Mau -= loss;
	}
	[RPC]
	void TruNhiuMau1(float loss){
		Mau -= loss;
	}
}
