/*
 * Connects on-screen buttons to the Renjii found in the scene. Each public method forwards one
 * input to the player. Update hides Chan while Time.timeScale is 0 and shows b1–b3 from the
 * player's skill timers.
 */
using UnityEngine;
using UnityEngine.UI;


    public class Control28 : MonoBehaviour
    {
        public Renjii player;
        public GameObject b1;
        public GameObject b2;
        public GameObject b3;
        public GameObject Chan;
        float a;
        float b;
        float c;
        float aMax;
        float bMax;
        float cMax;
        // Use this for initialization
        void Start()
        {
            // Replaces any player set in the inspector with the first Renjii found, so the scene
            // needs one for Update and the button methods to work.
            player = FindObjectOfType<Renjii>();
        }

        // Update is called once per frame
        void Update()
        {
            if (Time.timeScale == 0)
            {
                Chan.SetActive(false);
            }
            if (Time.timeScale != 0)
            {
                Chan.SetActive(true);
            }
            // Each indicator shows once its timer reaches its threshold. Renjii sets t1 to 0 when
            // Skill1 starts, so b1 stays hidden until t1 climbs back to max1.
            if (player.t1 >= player.max1)
            {
                b1.SetActive(true);
            }
            else b1.SetActive(false);
            if (player.t2 >= player.max2)
            {
                b2.SetActive(true);
            }
            else b2.SetActive(false);
            if (player.t3 >= player.max3)
            {
                b3.SetActive(true);
            }
            else b3.SetActive(false);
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
        public void gThoiHoi(){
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
