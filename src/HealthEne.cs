/*
 * Keeps one static health value shared by every instance and scales this object's x to the
 * fraction left. The static TruMau methods send buffered RPCs through the NetworkView stored in
 * Start, and each receiver subtracts a rate times its own frame time.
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
			// With Mau 15 and mauMax 30 the bar is half width; a negative Mau is clamped to zero
			// width.
			transform.localScale = new Vector3 (Mau / mauMax, 1, 1);
		} else {
			transform.localScale = new Vector3 (0, 1, 1);
		}
	}
	public static void TruMau(){
		Net.RPC ("TruMau1", RPCMode.AllBuffered);
	}
	public static void TruNhiuMau(){
		Net.RPC("TruNhiuMau1",RPCMode.AllBuffered);
	}
	[RPC]
	void TruMau1(){
		Mau -= 1.5f*Time.deltaTime;
	}
	[RPC]
	void TruNhiuMau1(){
		Mau -= 2.5f*Time.deltaTime;
	}
}
