/*
 * Drives a computer-controlled fighter that picks a random object tagged "pla" as its target and
 * acts on dice rolls each frame. Update advances the shared timers (skill cooldowns, the rest
 * window hoi, the startup delay demm, the teleport cooldown and the hurt durations) and refreshes
 * the ground and line-of-sight checks. It calls Movve only after the startup delay and when no
 * hurt, rest, death, second or third skill state is active. Movve's roll chooses walking, dashing,
 * stopping, jumping, resting or a skill. The trigger callbacks set hurt flags and knockback by the
 * collider's tag, and Update counts those flags down while calling HealthEne's damage methods.
 * Aniim copies the flags to the Animator every frame, so animation follows them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaxxusE : MonoBehaviour {
    /// <summary>
    /// fetched in Start and used by later methods without checks, so the object must carry both
    /// components
    /// </summary>
    Rigidbody2D mybody;
    Animator myanim;
    /// <summary>
    /// candidate targets; m indexes the chosen one and is refreshed in Update when the array is
    /// empty or that object is destroyed
    /// </summary>
    public GameObject[] plaa;
    //bien di chuyen
    public float speed;
    //bien nhay
    public float jumpHigh;
    private bool R;
    private bool L;
    //bien nhay cham dat, co 1 luc nhay
    public bool ground;
    public bool doubleJump;
    //xet diem va cham cham dat
    public Transform ce;
    public LayerMask las;
    /// <summary>
    /// teleport cooldown in seconds; a counts up to it while tele is set
    /// </summary>
    private float b = 1.5f;
    //bien danh
    public bool att;
    public float attTimer;
    public float MaxAttTimer;
    //bien ki nang
    public bool sk1;
    public bool sk2;
    public bool sk3;
    public float demSkil1;
    public float demSkil2;
    public float demSkil3;
    /// <summary>
    /// skill cooldown timers, counted up in Update and reset to 0 when the matching Skill method
    /// starts
    /// </summary>
    public float t1;
    public float t2;
    public float t3;
    /// <summary>
    /// a skill can only be rolled once its timer reaches this threshold
    /// </summary>
    public float max1;
    public float max2;
    public float max3;
    //bien bi danh
    public bool hurt;
    public bool hurt1;
    public bool hurt2;
    /// <summary>
    /// how long each hurt state lasts; ht1 and ht2 count up against these
    /// </summary>
    public float hu1;
    public float hu2;
    float ht1;
    float ht2;
    public bool die;
    //Chet
    public bool chet;
    //delay animation chet
    public float demm;
    //bien tan cong
    public bool hoi;
    /// <summary>
    /// hho is the random rest length chosen by HoiSkil; Hoii counts up to it
    /// </summary>
    public float Hoii;
    private float hho;
    public Transform stat;
    public Transform attt;
    public bool sightAtt;
    public LayerMask mas;
    //teleport
    public bool tele;
    private float a;
    //xet so luong nhan vat
    int m;
    // Use this for initialization
    void Start() {
        demm = 0;
        //tim so go player trong game
        plaa = GameObject.FindGameObjectsWithTag("pla");
        if (plaa.Length > 1) {
            // int Random.Range excludes its upper bound, so with 3 players m is 0, 1 or 2
            m = Random.Range(0, plaa.Length);
        } else {
            m = 0;
        }
        t1 = 0;
        t2 = 0;
        t3 = 0;
        mybody = GetComponent<Rigidbody2D>();
        myanim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update() {
        //neu con qua o random ko thuoc so luong player
        if (plaa.Length == 0 || plaa.Length > 0 && plaa[m] == null) {
            // Unity compares destroyed objects equal to null, so a dead target triggers a fresh
            // search and pick; the Length == 0 test short-circuits before plaa[m] is read
            plaa = GameObject.FindGameObjectsWithTag("pla");
            if (plaa.Length > 1) {
                m = Random.Range(0, plaa.Length);
            } else {
                m = 0;
            }
        }
        // cooldowns tick every frame, including during skills and hurt states
        t1 += Time.deltaTime;
        t2 += Time.deltaTime;
        t3 += Time.deltaTime;
        if (hoi) {
            Hoii += Time.deltaTime;
            if (Hoii >= hho) {
                hoi = false;
                Hoii = 0;
            }
            // resting adds two more deltaTime, so cooldowns fill three times as fast: a 6 s
            // cooldown is ready after 2 s of rest
            t1 += 2 * Time.deltaTime;
            t2 += 2 * Time.deltaTime;
            t3 += 2 * Time.deltaTime;
        } else {
            // a rest cut short by attacking or a hit restarts from 0 next time
            Hoii = 0;
        }
        // startup delay: Movve waits until demm passes 3 s, and counting stops just past 3
        if (demm < 3) {
            demm = demm + Time.deltaTime;
        }
        Aniim();
        // chet is never cleared here, so once HealthEne.Mau reaches zero Movve is no longer called
        if (HealthEne.Mau <= 0) {
            chet = true;
        }
        // sk1 is not checked here, but sk1 zeroes speed, so walk and dash rolls move at 0 during
        // it
        if (!hurt && demm > 3 && !chet && !die && !sk3 && !sk2 && !hoi) {
            Movve();
        }
        // refreshed after Movve, so Movve and Jumpp see the previous frame's value
        ground = Physics2D.OverlapCircle(ce.transform.position, 0.1f, las);
        // a new coroutine starts every frame and each flips 0.5 s later, so facing lags the target
        // by half a second; being right of the target gives a negative x scale
        if (plaa.Length > 0 && transform.position.x > plaa[m].transform.position.x) {
            StartCoroutine(XOOay1());
        } else if (plaa.Length > 0) {
            StartCoroutine(XOOay2());
        }
        if (ground) {
            doubleJump = false;
        }
        // while hurt or in a skill sightAtt keeps its last value, so an attack under way continues
        if (!hurt && !sk1 && !sk2 && !sk3) {
            Debug.DrawLine(stat.transform.position, attt.transform.position, Color.red);
            sightAtt = Physics2D.Linecast(stat.transform.position, attt.transform.position, mas);
        }
        // seeing the target in the attack line cancels any rest
        if (sightAtt) {
            Attackk();
            hoi = false;
        } else {
            att = false;
        }
        //teleport
        if (tele) {
            a += Time.deltaTime;
            if (a > b) {
                tele = false;
                a = 0;
            }
        }
        // bien khi hoi ki nang
        if (sk1) {
            // zeroing speed and jumpHigh also removes movement and knockback computed from them
            speed = 0;
            jumpHigh = 0;
            demSkil1 += Time.deltaTime;
            if (demSkil1 > 1f) {
                // every skill ends by writing fixed values 10 and 12, replacing the Inspector
                // values
                speed = 10;
                jumpHigh = 12;
                demSkil1 = 0;
                sk1 = false;
            }
        } else {
            demSkil1 = 0;
        }
        if (sk2) {
            speed = 0;
            jumpHigh = 0;
            demSkil2 += Time.deltaTime;
            if (demSkil2 > 1f) {
                speed = 10;
                jumpHigh = 12;
                demSkil2 = 0;
                sk2 = false;
            }
        } else {
            demSkil2 = 0;
        }
        if (sk3) {
            speed = 0;
            jumpHigh = 0;
            demSkil3 += Time.deltaTime;
            // the third skill holds for 3 s instead of 1 s
            if (demSkil3 > 3f) {
                speed = 10;
                jumpHigh = 12;
                demSkil3 = 0;
                sk3 = false;
            }
        } else {
            demSkil3 = 0;
        }
        if (hurt1) {
            hoi = false;
            // TruMau runs once per frame for the whole hu1 window, so call count depends on frame
            // rate: 60 fps over 0.5 s is about 30 calls
            HealthEne.TruMau();
            ht1 += Time.deltaTime;
            // expiring either hurt timer clears the shared hurt and die flags, even if the other
            // hurt state is still running
            if (ht1 > hu1) {
                die = false;
                ht1 = 0;
                hurt = false;
                hurt1 = false;
            }
        }
        if (hurt2) {
            hoi = false;
            HealthEne.TruNhiuMau();
            ht2 += Time.deltaTime;
            if (ht2 > hu2) {
                die = false;
                ht2 = 0;
                hurt = false;
                hurt2 = false;
            }
        }
    }
    //coroutine delay reflip cho player
    IEnumerator XOOay1() {
        // sk3 is checked before the wait only; a third skill begun during the 0.5 s does not stop
        // the flip
        if (!sk3) {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(-4.4f, 4.4f, 1);
        }
    }
    IEnumerator XOOay2() {
        if (!sk3) {
            yield return new WaitForSeconds(0.5f);
            transform.localScale = new Vector3(4.4f, 4.4f, 1);
        }
    }
    // tham so dieu kien
    void Aniim() {
        // names must match the Animator controller's parameters exactly
        myanim.SetBool("ground", ground);
        myanim.SetBool("att", att);
        myanim.SetBool("skil1", sk1);
        myanim.SetBool("skil2", sk2);
        myanim.SetBool("skil3", sk3);
        myanim.SetBool("hurt", hurt);
        myanim.SetBool("die", die);
        myanim.SetBool("hoi", hoi);
        myanim.SetBool("chet", chet);
        //tham so dung chay
        myanim.SetFloat("speed", Mathf.Abs(mybody.velocity.x));
    }
    void Movve() {
        // random1 is 1 to 99, so each branch's chance per frame is its value count over 99:
        // walking (1-10) is about 10 %. Rolls outside every branch leave velocity unchanged
        int random1 = Random.Range(1, 100);
        if (!hurt) {
            //di chuyen quai
            if (random1 >= 1 && random1 <= 10) {
                if (transform.localScale.x > 0) {
                    mybody.velocity = new Vector2(speed, mybody.velocity.y);
                } else {
                    mybody.velocity = new Vector2(-speed, mybody.velocity.y);
                }
            }
            // di chuyen teleport
            if (random1 >= 50 && random1 <= 60 && !tele) {
                // sets velocity to five times speed (50 with speed 10) toward the facing side,
                // then tele blocks another dash for b seconds
                if (transform.localScale.x > 0) {
                    mybody.velocity = new Vector2(5 * speed, mybody.velocity.y);
                } else {
                    mybody.velocity = new Vector2(-5 * speed, mybody.velocity.y);
                }
                tele = true;
            }

            if (random1 > 10 && random1 < 15) {
                if (ground) {
                    // stops only on the ground, so a jump arc keeps its horizontal speed
                    mybody.velocity = new Vector2(0, mybody.velocity.y);
                }

            }
            //tung chieu
            if (random1 == 80) {
                Jumpp();
            }
            // hoi skil
            if (random1 == 83 && !att) {
                HoiSkil();
            }
            //tung chieu skil
            if (random1 == 20 && t1 >= max1) {
                // only Skill1 halts horizontal motion first, even when Skill1 then refuses to
                // start
                mybody.velocity = new Vector2(0, mybody.velocity.y);
                Skill1();
            }
            if (random1 == 30 && t2 >= max2) {
                Skill2();
            }
            if (random1 == 40 && t3 >= max3) {
                Skill3();
            }
        }
    }
    //tung chieu hoi skil
    public void HoiSkil() {
        // float Random.Range includes both ends, so the rest lasts 1 to 3.5 s
        hho = Random.Range(1f, 3.5f);
        hoi = true;
    }
    // tung chieu nhay
    public void Jumpp() {
        // on the ground both branches set the same velocity; in the air only the doubleJump branch
        // can fire, and then it is blocked until ground clears the flag
        if (ground) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
        }
        if (!doubleJump) {
            mybody.velocity = new Vector2(mybody.velocity.x, jumpHigh);
            doubleJump = true;
        }
    }
    //tung chieu danh
    public void Attackk() {
        att = true;
        if (transform.localScale.x > 0) {
            // creeps toward the facing side at a quarter of speed, 2.5 with speed 10
            mybody.velocity = new Vector2(speed / 4, mybody.velocity.y);
        } else {
            mybody.velocity = new Vector2(-speed / 4, mybody.velocity.y);
        }
    }
    //tung chieu ki nang;
    public void Skill1() {
        // needs ground, no hurt, no rest and neither other skill; starting resets this skill's own
        // cooldown
        if (!hurt && !sk3 && !sk2 && !hoi && ground) {
            t1 = 0;
            sk1 = true;
        }
    }
    public void Skill2() {
        if (!hurt && !sk3 && !sk1 && !hoi && ground) {
            t2 = 0;
            sk2 = true;
        }
    }
    public void Skill3() {
        if (!hurt && !sk1 && !sk2 && !hoi && ground) {
            t3 = 0;
            sk3 = true;
        }
    }
    //script khi cham bi danh
    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag == "danh") {
            // requires an AudioSource on the object
            GetComponent<AudioSource>().Play();
            hurt = true;
            hurt1 = true;
            // 1 to 8, so one hit in eight also sets die and knocks back at full speed; the rest
            // push at half speed, 5 with speed 10; the push points away from the collider and
            // zeroes vertical velocity
            int random = Random.Range(1, 9);
            if (random == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, 0);
                } else {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // same as danh without the sound
        if (col.tag == "da") {
            hurt = true;
            hurt1 = true;
            int random = Random.Range(1, 9);
            if (random == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, 0);
                } else {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // like danh but starts hurt2, which drains via TruNhiuMau over hu2
        if (col.tag == "cau") {
            hurt = true;
            hurt2 = true;
            int random = Random.Range(1, 9);
            if (random == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, 0);
                } else {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
        // sets the hurt2 and die flags with no knockback
        if (col.tag == "box") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        // bay, kik and pun set die and launch away and upward at jumpHigh; pun doubles the
        // horizontal push
        if (col.tag == "bay") {
            hurt = true;
            hurt1 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed, jumpHigh);
            } else {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        // len and xg launch straight up or down at twice jumpHigh
        if (col.tag == "len") {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, jumpHigh * 2);
        }
        if (col.tag == "xg") {
            hurt = true;
            hurt2 = true;
            die = true;
            mybody.velocity = new Vector2(0, -jumpHigh * 2);
        }
        if (col.tag == "kik") {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed, jumpHigh);
            } else {
                mybody.velocity = new Vector2(-speed, jumpHigh);
            }
        }
        if (col.tag == "pun") {
            hurt = true;
            hurt2 = true;
            die = true;
            if (transform.position.x > col.transform.position.x) {
                mybody.velocity = new Vector2(speed * 2, jumpHigh);
            } else {
                mybody.velocity = new Vector2(-speed * 2, jumpHigh);
            }
        }
    }
    private void OnTriggerStay2D(Collider2D col) {
        // Stay fires every physics step while overlapping, so these tags re-arm their hurt flags;
        // a hurt timer may expire, but the next step sets the flags again
        if (col.tag == "box") {
            hurt = true;
            hurt2 = true;
            die = true;
        }
        if (col.tag == "giu") {
            hurt = true;
            hurt1 = true;
        }
        // the 1-in-8 roll repeats every step, so a long overlap makes a full-speed knock and die
        // likely
        if (col.tag == "cau") {
            hurt = true;
            hurt2 = true;
            int random = Random.Range(1, 9);
            if (random == 1) {
                die = true;
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed, 0);
                } else {
                    mybody.velocity = new Vector2(-speed, 0);
                }
            } else {
                if (transform.position.x > col.transform.position.x) {
                    mybody.velocity = new Vector2(speed / 2, 0);
                } else {
                    mybody.velocity = new Vector2(-speed / 2, 0);
                }
            }
        }
    }
}
