/*
 * Drives the same owner-only control panel as Ctr18, but for a WhiteOnE. Start disables copies not
 * owned locally. Update toggles Chan and b1 to b3 from the player's state each frame. The public
 * methods forward one-to-one to the player.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class Ctr18_18 : MonoBehaviour {
    public WhiteOnE player;
    public GameObject b1, b2, b3, Chan; 
    float timer1, timer2, timer3;
    float timer1Max,timer2Max,timer3Max;
    void Start () {
        if (GetComponent<PhotonView >().isMine)
        {
            this.gameObject.SetActive(true);
        }else{
            this.gameObject.SetActive(false);
        }
        // This picks the first active WhiteOnE found, with no tie to this object's PhotonView.
        player = FindObjectOfType<WhiteOnE>();
	}
	void Update () {
      
      if(player == null){
         player = FindObjectOfType<WhiteOnE>();
      }

      // Here Chan depends only on pause and mau. No enemy lookup is made, unlike the WhiteOn
      // panel.
      if (Time.timeScale == 0||player.mau<=0) {
        Chan.SetActive(false);
      }else{
         Chan.SetActive(true);
      }

      // With max2 = 5, b2 stays hidden at t2 = 4.99 and shows at 5.0.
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
