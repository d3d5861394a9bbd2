/*
 * Runs the player character from button input. Left, Right and Thooi set direction flags that
 * Update turns into velocity, and two direction presses within half a second cause a one-frame
 * dash. JuMp, ATTACKK, HoiSkil and Skill1–3 change state that Update later times out, and
 * Control28 compares t1–t3 with max1–max3 to show skill buttons. Trigger callbacks set hurt flags
 * and knockback, and touching a wall in the air sets dinh, which stops direction-driven movement.
 */
using UnityEngine;
    public class Renjii : MonoBehaviour
    {

        private Rigidbody2D mybody;
        private Animator myanim;
        public float speed;
        public float jumpHigh;
        private bool R;
        private bool L;
        public bool ground;
        public bool doubleJump;
        public Transform ce;
        public LayerMask las;
        public bool att;

        public float attTimer;
        public float MaxAttTimer;
        public bool sk1;
        public bool sk2;
        public bool sk3;
        public float demSkil1;
        public float demSkil2;
        public float demSkil3;
        public float t1;
        public float t2;
        public float t3;
        public float max1;
        public float max2;
        public float max3;
        public bool hurt;
        public bool hurt1;
        public bool hurt2;
        public float hu1;
        public float hu2;
        private float ht1;
        private float ht2;
        public bool die;
        public bool chet;
        public bool hoi;

        /// <summary>
        /// Set while touching a "wall" in the air; it blocks the L/R velocity in Update.
        /// </summary>
        public bool dinh;
        // Use this for initialization

        int c = 0;
        float a = 0f;
        float b = .5f;
        void Start()
        {
            t1 = 0;
            t2 = 0;
            t3 = 0;
            mybody = GetComponent<Rigidbody2D>();
            myanim = GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update()
        {
            t1 += Time.deltaTime;
            t2 += Time.deltaTime;
            t3 += Time.deltaTime;
            // While hoi stays set, cooldowns rise three times as fast, so a max1 of 6 is reached
            // in 2 seconds. hoi is cleared only by ThoiHoi or a hurt window.
            if (hoi)
            {
                t1 += 2 * Time.deltaTime;
                t2 += 2 * Time.deltaTime;
                t3 += 2 * Time.deltaTime;
            }
            // The test is strictly below zero, so chet is not set while HealthPla.Mau is exactly
            // 0. Nothing in this class clears chet.
            if (HealthPla.Mau < 0)
            {
                chet = true;
            }
            Aniim();

            ground = Physics2D.OverlapCircle(ce.transform.position, .1f, las);
            // Velocity is rewritten every frame while a flag is set, so the character keeps moving
            // until Thooi clears both flags. If L and R are both set, the R branch runs last and
            // wins.
            if (!hurt && !dinh && !die)
            {
                if (L == true)
                {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
                if (R == true)
                {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                }
            }


            if (ground)
            {
                doubleJump = false;
            }
            // att clears once attTimer passes MaxAttTimer. ATTACKK does not reset attTimer, so
            // repeated presses do not extend att.
            if (att == true)
            {
                attTimer += Time.deltaTime;
                if (attTimer > MaxAttTimer)
                {
                    attTimer = 0;
                    att = false;
                }
            }
            // Dash trace: Right at time 0 makes c equal 1 and opens a 0.5-second window. A second
            // Left or Right before the window ends makes c equal 2, and the next Update sets 15 ×
            // speed (150 with speed 10) and clears c. The normal L/R velocity overwrites the dash
            // on the following frame. If the window runs out first, c returns to 0.
            if(c==1){
                a+=Time.deltaTime;
                if (a > b)
                {
                   c = 0;
                    a = 0;
                }
            }else
            if(c>=2){
                if (L == true)
                {
                    mybody.velocity = new Vector2(-15*speed, mybody.velocity.y);

                }
                if (R == true)
                {

                    mybody.velocity = new Vector2(15*speed, mybody.velocity.y);

                }
                a = 0;
                c = 0;
            }
            
            // sk1 runs for 2 seconds and leaves speed and jumpHigh unchanged.
            if (sk1)
            {
                demSkil1 += Time.deltaTime;
                if (demSkil1 > 2)
                {
                    demSkil1 = 0;
                    sk1 = false;
                }
            }
            else demSkil1 = 0;
            // sk2 (1 second) and sk3 (3 seconds) zero speed and jumpHigh. When they end, the fixed
            // values 10 and 12 are written back, replacing the inspector values after the first
            // use.
            if (sk2)
            {
                speed = 0;
                jumpHigh = 0;
                demSkil2 += Time.deltaTime;
                if (demSkil2 > 1)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil2 = 0;
                    sk2 = false;
                }
            }
            else demSkil2 = 0;
            if (sk3)
            {
                speed = 0;
                jumpHigh = 0;
                demSkil3 += Time.deltaTime;
                if (demSkil3 > 3)
                {
                    speed = 10;
                    jumpHigh = 12;
                    demSkil3 = 0;
                    sk3 = false;
                }
            }
            else demSkil3 = 0;
            // Each hurt window calls its HealthPla method every frame until its timer passes hu1
            // or hu2. Closing either window clears hurt and die, even if the other is still open.
            if (hurt1)
            {
                hoi = false;
                HealthPla.TruMau();
                ht1 += Time.deltaTime;
                if (ht1 > hu1)
                {
                    die = false;
                    ht1 = 0;
                    hurt = false;
                    hurt1 = false;
                }
            }
            if (hurt2)
            {
                hoi = false;
                HealthPla.TruNhiuMau();
                ht2 += Time.deltaTime;
                if (ht2 > hu2)
                {
                    die = false;
                    ht2 = 0;
                    hurt = false;
                    hurt2 = false;
                }
            }

        }
        /// <summary>
        /// Copies flags and absolute horizontal speed into the Animator every frame. The names must
        /// match the controller's parameters.
        /// </summary>
        void Aniim()
        {
            myanim.SetBool("ground", ground);
            myanim.SetBool("att", att);
            myanim.SetBool("skil1", sk1);
            myanim.SetBool("skil2", sk2);
            myanim.SetBool("skil3", sk3);
            myanim.SetBool("hurt", hurt);
            myanim.SetBool("die", die);
            myanim.SetBool("hoi", hoi);
            myanim.SetBool("chet", chet);
            myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
        }
        /// <summary>
        /// Does nothing during sk3. Negative x scale faces left, and ATTACKK reads that sign as
        /// forward. It sets L without clearing R, and the press counts toward a dash only when not
        /// hurt, die or chet.
        /// </summary>
        public void Left()
        {
            if(!sk3){
            transform.localScale = new Vector3(-4.2f, 4.2f, 1);
            L = true;
            if (!hurt && !die&&!chet)
            {
                c+=1;
            }
            }
        }
        public void Right()
        {
            if(!sk3){
             transform.localScale = new Vector3(4.2f, 4.2f, 1);
            R = true;
            if (!hurt && !die&&!chet)
            {
                c+=1;
            }
            }
        }
        /// <summary>
        /// Clears both flags and stops horizontal motion at once, keeping vertical velocity.
        /// </summary>
        public void Thooi()
        {


            R = false;
            L = false;
            mybody.velocity = new Vector2(0, mybody.velocity.y);

        }
        public void HoiSkil()
        {
            hoi = true;
        }
        public void ThoiHoi()
        {
            hoi = false;
        }
        /// <summary>
        /// A grounded call jumps. An airborne call uses the single spare jump, which Update
        /// restores on every grounded frame.
        /// </summary>
        public void JuMp()
        {
            if (ground)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);

            }
            if (!ground && !doubleJump)
            {
                mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
                doubleJump = true;
            }



        }
        /// <summary>
        /// Sets att and adds a forward nudge of speed/4, 2.5 with speed 10. No state flag blocks
        /// this call.
        /// </summary>
        public void ATTACKK()
        {

            att = true;
            if (transform.localScale.x > 0)
            {
                mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
            }
            else
            {
                mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
            }
        }
        /// <summary>
        /// Skills exclude each other and need ground with no hurt or hoi. Starting one resets its
        /// cooldown, so Control28 hides its button until t reaches max again.
        /// </summary>
        public void Skill1()
        {
            if (!hurt && !sk3 && !sk2 && !hoi && ground)
            {
                t1 = 0;
                sk1 = true;
            }
        }
        public void Skill2()
        {
            if (!hurt && !sk3 && !sk1 && !hoi && ground)
            {
                t2 = 0;
                sk2 = true;
            }
        }
        public void Skill3()
        {
            if (!hurt && !sk1 && !sk2 && !hoi && ground)
            {
                t3 = 0;
                sk3 = true;
            }
        }




        /// <summary>
        /// Knockback pushes away from the collider's x. "danh", "da" and "cau" roll 1 to 8: one
        /// time in eight die is set with a full-speed push, otherwise the push is half speed.
        /// "danh" also plays the AudioSource. Because knockback scales with speed, its horizontal
        /// part is zero during sk2 or sk3.
        /// </summary>
        void OnTriggerEnter2D(Collider2D col)
        {
            if (col.tag == "danh")
            {
                GetComponent<AudioSource>().Play();
                hurt = true;
                hurt1 = true;
                int hehe = Random.Range(1, 9);
                if (hehe == 1)
                {
                    die = true;
                    if (transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, 0);
                    }
                }
                else
                {
                    if (transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed / 2, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed / 2, 0);
                    }
                }


            }
            if (col.tag == "da")
            {
                hurt = true;
                hurt1 = true;
                int hehe = Random.Range(1, 9);
                if (hehe == 1)
                {
                    die = true;
                    if (transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, 0);
                    }
                }
                else
                {
                    if (transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed / 2, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed / 2, 0);
                    }
                }
            }
            if (col.tag == "cau")
            {
                hurt = true;
                hurt2 = true;
                int hehe = Random.Range(1, 9);
                if (hehe == 1)
                {
                    die = true;
                    if (transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, 0);
                    }
                }
                else
                {
                    if (transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed / 2, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed / 2, 0);
                    }
                }
            }
            // "box" sets the flags only and leaves velocity untouched.
            if (col.tag == "box")
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
            // "bay", "kik" and "pun" add an upward jumpHigh, "pun" at twice the horizontal speed.
            // "len" and "xg" launch straight up or down at twice jumpHigh.
            if (col.tag == "bay")
            {
                hurt = true;
                hurt1 = true;
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }
            }
            if (col.tag == "len")
            {
                hurt = true;
                hurt2 = true;
                die = true;
                mybody.velocity = new Vector2(0, jumpHigh * 2);
            }
            if (col.tag == "xg")
            {
                hurt = true;
                hurt2 = true;
                die = true;
                mybody.velocity = new Vector2(0, -jumpHigh * 2);
            }
            if (col.tag == "kik")
            {
                hurt = true;
                hurt2 = true;
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed, jumpHigh);
                }


            }
            if (col.tag == "pun")
            {
                hurt = true;
                hurt2 = true;
                die = true;
                if (transform.position.x > col.transform.position.x)
                {
                    mybody.velocity = new Vector2(speed * 2, jumpHigh);
                }
                else
                {
                    mybody.velocity = new Vector2(-speed * 2, jumpHigh);
                }
            }



        }
        /// <summary>
        /// This runs every physics step while the overlap lasts. "box" and "giu" re-set the flags
        /// after a window closes, and "cau" rolls its 1-in-8 chance again on each step.
        /// </summary>
        void OnTriggerStay2D(Collider2D col)
        {
            if (col.tag == "box")
            {
                hurt = true;
                hurt2 = true;
                die = true;
            }
            if (col.tag == "giu")
            {
                hurt = true;
                hurt1 = true;

            }
            if (col.tag == "cau")
            {
                hurt = true;
                hurt2 = true;
                int hehe = Random.Range(1, 9);
                if (hehe == 1)
                {
                    die = true;
                    if (transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed, 0);
                    }
                }
                else
                {
                    if (transform.position.x > col.transform.position.x)
                    {
                        mybody.velocity = new Vector2(speed / 2, 0);
                    }
                    else
                    {
                        mybody.velocity = new Vector2(-speed / 2, 0);
                    }
                }
            }



        }
        /// <summary>
        /// Every stay contact recomputes dinh. A "wall" contact while airborne sets it; any other
        /// contact, or a grounded frame, clears it.
        /// </summary>
        void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall"&& !ground)
        {
            dinh = true;
        }else
            dinh = false;
    }
    /// <summary>
    /// Leaving a wall clears dinh so horizontal input works again.
    /// </summary>
    void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.tag == "wall")
        {
           dinh = false;
        }
    }
    }
