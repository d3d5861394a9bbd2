/*
 * Runs a control panel for the WhiteOn found in the scene. Start keeps the panel active only when
 * its PhotonView is owned locally. Each frame, Update shows or hides Chan and b1 to b3 from the
 * player's state. The public methods pass each call straight to that player.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class Ctr18 : MonoBehaviour {
    public WhiteOn player;
    public GameObject b1, b2, b3, Chan; 
    GameObject En;
    float timer1, timer2, timer3;
    float timer1Max,timer2Max,timer3Max;
    void Start () {
        // If the view is not owned locally, the object is switched off here, so Update and the
        // forwarding methods never run on that copy.
        if (GetComponent<PhotonView >().isMine)
        {
            this.gameObject.SetActive(true);
        }else{
            this.gameObject.SetActive(false);
        }
        // FindObjectOfType returns the first active WhiteOn it finds, whichever client owns it.
        player = FindObjectOfType<WhiteOn>();
	}
	void Update () {
      // Unity reports a destroyed object as null, so this tag search runs again whenever the
      // cached enemy is gone.
      if(En == null){
      En = GameObject.FindGameObjectWithTag("ene");
      }
      if(player == null){
         player = FindObjectOfType<WhiteOn>();
      }

      if (Time.timeScale == 0||En == null||player.mau<=0) {
        Chan.SetActive(false);
      }else{
         Chan.SetActive(true);
      }

      // Each bN shows once tN reaches maxN: with max1 = 3, b1 stays hidden at t1 = 2.9 and shows
      // at 3.0.
      if (player.t1 >= player.max1) {
				b1.SetActive(true);
			} else {
				b1.SetActive(false);
			}
			if (player.t2 >= player.max2) {
				b2.SetActive(true);
			} else {
				b2.SetActive(false);
			}
      if (player.t3 >= player.max3) {
				b3.SetActive(true);
			} else {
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
