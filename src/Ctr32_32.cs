/*
 * Drives the on-screen controls for a KenshinJ character. Only the owner's client keeps the object
 * active, and Chan is shown while the game is unpaused and the player's mau is above zero. b1 to
 * b3 appear when t1 to t3 reach max1 to max3, and the button methods forward to the matching
 * KenshinJ methods.
 */
using UnityEngine;

public class Ctr32_32 : MonoBehaviour {
	public KenshinJ player; 
	public GameObject b1, b2, b3;
	public GameObject Chan;
	private float a, b, c;
	private float aMax, bMax, cMax;
	void Start(){
		if (GetComponent<PhotonView> ().isMine) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
		player = FindObjectOfType<KenshinJ>();
	}
	void Update()
	{
		if (player == null) {
			player = FindObjectOfType<KenshinJ> ();
		}
		// Unlike Ctr32, Chan is shown here without any object tagged "ene" being present.
		if (Time.timeScale == 0 || player.mau <= 0) {
			Chan.SetActive (false);
		} else {
			Chan.SetActive (true);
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
	public void cLeft()
	{
		player.Left();
	}
	public void cRight()
	{	
		player.Right();
	}
	public void cThoi()
	{
		player.Thooi();
	}
	public void dJumpp()
	{
		player.JuMp();
	}
	public void eAttackkkk()
	{
		player.ATTACKK();
	}
	public void fHoi()
	{
		player.HoiSkil();
	}
	public void gThoiHoi()
	{
		player.ThoiHoi();
	}
	public void hSkill1()
	{
		player.Skill1();
	}
	public void iSkill2()
	{
		player.Skill2();
	}
	public void kSkill3()
	{
		player.Skill3();
	}

}
