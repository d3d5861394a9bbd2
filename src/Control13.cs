/*
 * Reflects the state of the Madaraa found at Start onto scene objects each frame and relays
 * parameterless calls to it. Chan is inactive while Time.timeScale is zero, and b1, b2 and b3 are
 * active only while the player's matching t counter has reached its max value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Control13 : MonoBehaviour {

public Madaraa player;
public GameObject b1;
public GameObject b2;
public GameObject b3;
	public GameObject Chan;

private float a;
private float b;
private float c;
	private float aMax;
	private float bMax;
	private float cMax;
	// Use this for initialization
	void Start () {
		// Update and every relay method dereference player, so a Madaraa must exist in the scene
		// when Start runs.
		player = FindObjectOfType<Madaraa>();
	}
	
	// Update is called once per frame
	void Update () {
	if(Time.timeScale == 0){
			Chan.SetActive(false);
		}else{
			Chan.SetActive(true);
		}
	if(player.t1 >= player.max1){
		b1.SetActive(true);
	}else{
		b1.SetActive(false);
	}
	  	if(player.t2 >= player.max2){
		b2.SetActive(true);
	}else{
		b2.SetActive(false);
	}
		  	if(player.t3 >= player.max3){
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
