/*
 * Bridges UI buttons to an IzukuH fighter, and each public method forwards one press to the
 * matching action. Update shows the control panel only while the game is unpaused, an "ene"-tagged
 * object exists and health is above 0. It shows each skill button once that skill's cooldown timer
 * reaches its maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ctr34 : MonoBehaviour
{


public IzukuH player;
public GameObject b1,b2,b3,Chan;
private GameObject En;
	void Start () {

		// Only the owning client keeps this object active, and other copies switch themselves off
		// so their Update never runs.
		if (GetComponent<PhotonView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);}

		player = FindObjectOfType<IzukuH> ();
	}
		private float a,b,c;
	private float aMax,bMax,cMax;

	void Update () {
		if (En == null) {
			En= GameObject.FindGameObjectWithTag("ene");
		}
		if (player==null) {
			player= FindObjectOfType<IzukuH> ();

		}
		if (Time.timeScale == 0||En==null||player.mau<=0) 
		{
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);}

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
