/*
 * Connects on-screen buttons to a Freeze component. Each frame it hides Chan while the game is
 * paused (timeScale 0). It shows b1, b2 or b3 only once Freeze's counter t1..t3 has reached
 * max1..max3. The public button methods only forward to Freeze's actions.
 */
using UnityEngine;

public class Control17 : MonoBehaviour {
    public Freeze player;
    public  GameObject b1;
    public  GameObject b2;
    public GameObject b3;
    public GameObject Chan;
    
    float a,b,c;
    float aMax,bMax,cMax;
    void Start () {
        // This lookup overwrites any Freeze assigned in the Inspector. Update and every button
        // method dereference it.
        player = FindObjectOfType<Freeze>();
	}
	
	// Update is called once per frame
	void Update () {
        if(Time.timeScale==0){
            Chan.SetActive(false);
        }else{
            Chan.SetActive(true);
        }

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
