/*
 * Bridges UI buttons to an IzukuJ fighter in the same way, forwarding each press to the matching
 * action; Update hides the panel while paused or at or below zero health, without waiting for an
 * "ene" object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr34_34 : MonoBehaviour
{


public IzukuJ player;
public GameObject b1,b2,b3,Chan;
	void Start () {
		// Remote copies deactivate themselves, leaving only the owner's controls running.
		if (GetComponent<PhotonView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);}

		player = FindObjectOfType<IzukuJ> ();
	}
		private float a,b,c;
	private float aMax,bMax,cMax;

	void Update () {
		

		if (player==null) {
			player= FindObjectOfType<IzukuJ> ();

		}
		if (Time.timeScale == 0||player.mau<=0) 
		{
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);}

		// A skill button shows once its timer reaches the max; for example, t1 = 5 with max1 = 5
		// shows b1.
		if (player.t1 >= player.max1) {
			b1.SetActive (true);
		} else {
			b1.SetActive(false);		}

		if (player.t2 >= player.max2) {
			b2.SetActive (true);
		} else {
			b2.SetActive(false);		}		

		if (player.t3 >= player.max3) {
			b3.SetActive (true);
		} else {
			b3.SetActive(false);		}
	}
	public void cLeft()
	{
	
		player.Left ();
	}
	public void cRight()
	{
		player.Right ();
	}
	public void cThoi()
	{
		player.Thooi ();
	}
	public void dJumpp()
	{
		player.JuMp ();
	}
	public void eAttackkkk()
	{
		player.ATTACKK ();
	}
	public void fHoi()
	{
		player.HoiSkil ();
	}	
	public void gThoiHoi()
	{
		player.ThoiHoi ();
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
