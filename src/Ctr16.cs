/*
 * Wires on-screen controls to the local player's DioH. Start hides this object unless its
 * PhotonView is owned locally, and Update shows or hides Chan and the three b objects from DioH
 * state each frame. Each public method forwards one button straight to a DioH action. The player
 * reference is looked up again whenever it becomes null.
 */
using UnityEngine;

public class Ctr16 : MonoBehaviour {
	public DioH player;
	public GameObject b1;
	public GameObject b2;
	public GameObject b3;
	public GameObject Chan;
	 private GameObject En;
	private float a;
	private float b;
	private float c;
	private float aMax;
	private float bMax;
	private float cMax;


	// Use this for initialization
	void Start () {
		if(GetComponent<PhotonView>().isMine){
			gameObject.SetActive(true);
		}else{
			gameObject.SetActive(false);
		}	
		player = FindObjectOfType<DioH>();
	}

	// Update is called once per frame
	void Update () {
		if(En ==null){
			En = GameObject.FindGameObjectWithTag("ene");
		}
		if(player==null){
			player = FindObjectOfType<DioH>();
		}
		// Chan stays hidden while time is paused, while no object tagged ene exists, or once
		// player.mau is 0 or below.
		if(Time.timeScale ==0 || En==null || player.mau <=0){
			Chan.SetActive(false);
		}else {
			Chan.SetActive(true);
		}
		// Each b object shows once its timer reaches its maximum: with t1 at 2.5 and max1 at 3, b1
		// stays hidden until t1 reaches 3, and a successful Skill1 call sets t1 back to 0.
		if(player.t1>=player.max1){
			b1.SetActive(true);
		}else{
			b1.SetActive(false);
		}
		if(player.t2>=player.max2){
			b2.SetActive(true);
		}else{
			b2.SetActive(false);
		}
		if(player.t3>=player.max3){
			b3.SetActive(true);
		}else{
			b3.SetActive(false);
		}
	}
	public void cLeft(){
		player.Left();
	}
	public void cRight(){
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
	public void iSkill2(){
		player.Skill2();
	}
	public void kSkill3(){
		player.Skill3();
	}
}
