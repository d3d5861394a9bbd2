/*
 * Connects on-screen buttons to a PegaH character. Each public method forwards one input to that
 * character. Update shows the controls panel Chan only when the game is not paused, an object
 * tagged "ene" exists and the character's mau is above zero. It also shows each of b1, b2 and b3
 * once the matching timer t1..t3 reaches max1..max3.
 */
using UnityEngine;
using UnityEngine.UI;
public class Ctr31 : MonoBehaviour {
	public PegaH player;
	public GameObject b1,b2,b3,Chan;
	GameObject En;
	private float a,b,c,aMax,bMax,cMax;
	void Start () {
		// Only the owning client's copy stays active, so other players' input panels are hidden.
		if (this.GetComponent<PhotonView>().isMine)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
		player=FindObjectOfType<PegaH>();
	}
	void Update () {
		// The searches repeat every frame until they succeed, so objects spawned later are picked
		// up.
		if(En==null){En=GameObject.FindGameObjectWithTag("ene");}

		if(player==null){player=FindObjectOfType<PegaH>();}
	if(Time.timeScale==0 ||En==null|| player.mau<=0){Chan.SetActive(false);}else{Chan.SetActive(true);}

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
