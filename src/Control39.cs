/*
 * Connects on-screen controls to the scene's Katsukii. Each public method forwards one button
 * press to the matching Katsukii action. Update hides Chan whenever Time.timeScale is zero and
 * shows each of b1, b2 and b3 only once Katsukii's counter t1, t2 or t3 has reached max1, max2 or
 * max3.
 */
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Control39 : MonoBehaviour {
    public Katsukii player;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    private float a,b,c; 
    private float aMax,bMax,cMax;
    void Start () {
        // Start replaces any player set in the Inspector with the first active Katsukii found in
        // the scene.
        player = FindObjectOfType<Katsukii>();
    }
    
    void Update () {
        if(Time.timeScale==0){
            Chan.SetActive(false);
        }else{Chan.SetActive(true);
        }

          // Example: with t1 at 4.2 and max1 at 5, b1 stays hidden until t1 climbs past 5; Skill1
          // resets t1 to 0 and hides b1 again.
          if(player.t1>=player.max1){
            b1.SetActive(true);}else{b1.SetActive(false);}
        if(player.t2>=player.max2){
            b2.SetActive(true);}else{b2.SetActive(false);}
        if(player.t3>=player.max3){
            b3.SetActive(true);}else{b3.SetActive(false);}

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
