/*
 * Control panel for a LuffyOnE character, kept only on the client that owns its PhotonView. Each
 * button method calls one character method, e.g. kSkill3 calls Skill3. Update finds the character
 * again if the reference is null and hides Chan while paused or once mau is 0 or less. It shows b1
 * to b3 only when t1 to t3 have reached max1 to max3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr26_26 : MonoBehaviour {

	
	public LuffyOnE player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	float a, b, c;
	float aMax, bMax, cMax;
	
	// Use this for initialization
	void Start () {
		
		if (GetComponent<PhotonView> ().isMine) 
		{
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<LuffyOnE>();
		
	}
	
	// Update is called once per frame
	void Update () {

		// Retried each frame, so a character spawned after Start is picked up later.
		if (player == null) {
			player = FindObjectOfType<LuffyOnE>();

		}
		
		if (Time.timeScale == 0  || player.mau <= 0) {
			Chan.SetActive(false);
		}
		else
		{
			Chan.SetActive(true);
		}



		if (player.t1 >= player.max1) {

			b1.SetActive (true);

		} else {
			b1.SetActive (false);


		}
		
		if (player.t2 >= player.max2) {
			
			b2.SetActive (true);

		} else {
			b2.SetActive (false);


		}
		if (player.t3 >= player.max3) {
			
			b3.SetActive (true);

		} else {
			b3.SetActive (false);


		}
	}
	
	public void cLeft() {
		player.Left();
	}
	
	public void cRight() {
		player.Right();
	}
	
	public void cThoi() {
		player.Thooi();
	}
	
	
	public void dJumpp()
	{
		player.JuMp ();
	}
	
	public void eAttackkkk() {
		player.ATTACKK();
	}
	
	public void fHoi()
	{
		player.HoiSkil ();
	}
	
	public void gThoiHoi()
	{
		player.ThoiHoi();
	}
	
	public void hSkill1()
	{
		player.Skill1 ();
	}
	
	public void iSkill2()
	{
		player.Skill2 ();
	}
	
	public void kSkill3()
	{
		player.Skill3 ();
	}
	
}
