/*
 * Connects button events to a PegaJ character, one forwarding method per input. Each frame it
 * hides the panel Chan while time is paused or the character's mau is zero or below. It shows each
 * skill button b1..b3 only after its timer t1..t3 reaches max1..max3.
 */
using UnityEngine;
using UnityEngine.UI;
public class Ctr31_31 : MonoBehaviour {
	public PegaJ player;
	public GameObject b1,b2,b3,Chan;
	private float a,b,c,aMax,bMax,cMax;
	void Start () {
		// The panel stays enabled only on the client that owns this PhotonView.
		if (this.GetComponent<PhotonView>().isMine)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
		player=FindObjectOfType<PegaJ>();
	}
	void Update () {
		// The search is repeated each frame, so a character that spawns after this controller is
		// still found.
		if(player==null){player=FindObjectOfType<PegaJ>();}
	if(Time.timeScale==0 ||player.mau<=0){Chan.SetActive(false);}else{Chan.SetActive(true);}

		if (player.t1>=player.max1){b1.SetActive(true);}else{b1.SetActive(false);}
		if (player.t2>=player.max2){b2.SetActive(true);}else{b2.SetActive(false);}
		if (player.t3>=player.max3){b3.SetActive(true);}else{b3.SetActive(false);}
	}
	public void cLeft(){
		player.Left();
	}
	public void cRight()
	{
		player.Right();
	}
	public void cThoi(){
		player.Thooi();
	}
	public void dJumpp(){
		player.JuMp();
	}
	public void eAttackkkk(){
		player.ATTACKK();
	}
	public void fHoi(){
		player.HoiSkil();
	}
	public void gThoiHoi(){
		player.ThoiHoi();
	}
	public void hSkill1(){
		player.Skill1();
	}
	public void iSkill2()
	{
		player.Skill2();
	}
	public void kSkill3(){
		player.Skill3();
	}
}
