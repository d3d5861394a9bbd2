/*
 * Runs a Photon-networked 2D fighter. The public methods set intent flags (L, R, hoi, att, sk1 to
 * sk3), and Update turns them into velocity, timers and health loss each frame. Cooldown counters
 * t1 to t3 grow with time and faster during hoi, while each skill clears its own flag after about
 * one second. Trigger and collision callbacks set hurt, die and dinh with knockback, and hurt1 or
 * hurt2 then drain mau until their timers run out. The health bar and animator state reach all
 * clients through the Mauu and Aniim RPCs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriezaJ : MonoBehaviour {
   private Rigidbody2D mybody;
   private Animator myanim;
   public float speed;
   public float jumpHigh;
   bool R,L;
   public bool ground,doubleJump;
   public Transform ce;
   public LayerMask las;
   public bool att;
   public float attTimer,MaxAttTimer;
   public bool SS;
   public bool sk1,sk2,sk3;
   public float demSkil1,demSkil2,demSkil3;
   public float St, HetS;
   public float t1,t2,t3;
   public float max1, max2,max3;
   public bool hurt, hurt1,hurt2;
   public float hu1, hu2;
   float ht1, ht2;
   public bool die,chet;
   public float MauMax;
   public float mau;
   public bool hoi,dinh;
   GameObject plaa;
   public GameObject MMa;
   int tapCount;
   float tapTimer,tapWindow = 0.5f;
   void Start () {
      mau = MauMax;
      t1 = 0;
      t2 = 0;
      t3 = 0;
      mybody = GetComponent<Rigidbody2D> ();
      myanim = GetComponent<Animator> ();
      // Every instance takes the first object tagged Mau1, so all copies scale the same bar.
      MMa = GameObject.FindGameObjectWithTag("Mau1");
   }
  
   void Update () {
      t1 += Time.deltaTime;
      t2 += Time.deltaTime;
      t3 += Time.deltaTime;
      // St grows only while hoi holds and drops to 0 otherwise, so SS needs over 2 seconds of
      // unbroken hoi. The check reads St from the previous frame.
      if (St > 2) {
         SS = true;
      }
      if (SS) {
         HetS += Time.deltaTime;
         // hoi zeroes HetS each frame, so SS lasts 10 seconds counted outside hoi, and it also
         // waits until no skill is running.
         if (HetS > 10 && hoi == false && sk1 == false && sk2 == false && sk3 == false) {
            SS = false;
            HetS = 0;
         }
      }
      if (hoi) {
         HetS = 0;
         St += Time.deltaTime;
         // Together with the lines above, each counter gains 3 times deltaTime during hoi, so max1
         // = 6 takes 6 seconds normally but 2 seconds while holding hoi.
         t1 += 2 * Time.deltaTime;
         t2 += 2 * Time.deltaTime;
         t3 += 2 * Time.deltaTime;
      } else {
         St = 0;
      }
      if (mau <= 0) {
         chet = true;
        
      }
        
      // Sent by every copy each frame, so each client redraws the bar from its own
      // mau.
      GetComponent<PhotonView >().RPC("Mauu",PhotonTargets.All);
      if (GetComponent<PhotonView >().isMine){
      // Only the owner broadcasts animator state, and Aniim applies it on every client, including
      // the owner. ground is recomputed below, so this sends last frame's value.
      GetComponent<PhotonView >().RPC("Aniim",PhotonTargets.All,ground,att,sk1,sk2,sk3,hurt,die,hoi,chet,Mathf.Abs(mybody.velocity.x),SS);
      }
      ground = Physics2D.OverlapCircle (ce.transform.position, 0.1f, las);
      // If both L and R are set, R wins because it is applied second.
      if (hurt == false && dinh == false && die == false) {
         if (L) {
            mybody.velocity = new Vector2 (-speed, mybody.velocity.y);
         }
         if (R) {
            mybody.velocity = new Vector2 (speed, mybody.velocity.y);
         }
      }
      
      if (ground == true) {
         doubleJump = false;
      }
      if (att) {
         attTimer += Time.deltaTime;
         if (attTimer > MaxAttTimer) {
            attTimer = 0;
            att = false;
         }
      }

      // The first Left or Right call sets tapCount to 1. A second call within 0.5 seconds triggers
      // one burst at 15 times speed (150 with speed 10) on the next frame, and the next frame's
      // L/R branch overwrites it. While sk2 runs, the pending burst waits.
      if (tapCount == 1) {
         tapTimer += Time.deltaTime;
         if (tapTimer > tapWindow) {
            tapCount = 0;
            tapTimer = 0;
         }
      } else if (tapCount >= 2 && sk2 == false) {
         if (L) {
            mybody.velocity = new Vector2 (-15 * speed, mybody.velocity.y);
         }
         if (R) {
            mybody.velocity = new Vector2 (15 * speed, mybody.velocity.y);
         }
         tapTimer = 0;
         tapCount = 0;
      }


      if (sk1) {
         demSkil1 += Time.deltaTime;
         if (demSkil1 > 1) {
            demSkil1 = 0;
            sk1 = false;
         }
      } else {
         demSkil1 = 0;
      }
     
      if (sk2) {
         demSkil2 += Time.deltaTime;
         if (demSkil2 > 1) {
            demSkil2 = 0;
            sk2 = false;
         }
      } else {
         demSkil2 = 0;
      }
      // sk3 freezes movement and jumping, then writes back 10 and 12, whatever speed and jumpHigh
      // were before.
      if (sk3) {
         speed = 0;
         jumpHigh = 0;
         demSkil3 += Time.deltaTime;
         if (demSkil3 > 1) {
            speed = 10;
            jumpHigh = 12;
            demSkil3 = 0;
            sk3 = false;
         }
      } else {
         
         demSkil3 = 0;
      }
      // hurt1 drains 1.5 mau per second for hu1 seconds, for example about 3 mau when hu1 = 2.
      // hurt2 drains 2.5 per second. Each one ends by clearing the shared hurt and die flags, even
      // while the other is still draining.
      if (hurt1) {
         hoi = false;
         mau -= 1.5f * Time.deltaTime;
         ht1 += Time.deltaTime;
         if (ht1 > hu1) {
            die = false;
            ht1 = 0;
            hurt = false;
            hurt1 = false;
         }
      }
      if (hurt2) {
         hoi = false;
         mau -= 2.5f * Time.deltaTime;
         ht2 += Time.deltaTime;
         if (ht2 > hu2) {
            die = false;
            ht2 = 0;
            hurt = false;

            hurt2 = false;
         }
      }

   }
   [PunRPC]
   void Mauu(){
      // The bar's x scale is the health fraction, for example mau 30 of MauMax 100 gives 0.3, and
      // it is held at 0 once mau is spent.
      if (mau > 0) {
         MMa.transform.localScale = new Vector3 (mau/MauMax,1,1);
      } else {
         MMa.transform.localScale = new Vector3 (0,1,1);
      }
   }
   [PunRPC]
   void Aniim(bool gr,bool at,bool s1s ,bool s2s,bool s3s,bool hurtt,bool diee ,bool hhoh,bool chett,float sp,bool su){
      myanim.SetBool ("ground", gr);
      myanim.SetBool ("att", at);
      myanim.SetBool ("skil1", s1s);
      myanim.SetBool ("skil2", s2s);
      myanim.SetBool ("skil3", s3s);
      myanim.SetBool ("hurt", hurtt);
      myanim.SetBool ("die", diee);
      myanim.SetBool ("hoi", hhoh);
      myanim.SetBool ("chet", chett);
      myanim.SetFloat ("speed", sp);
      myanim.SetBool ("SS", su);
   }
   void OnTriggerEnter2D(Collider2D col){
      if (col.tag == "danh") {
         // Only the owner triggers the hit sound, so it plays once on each client.
         if (GetComponent<PhotonView >().isMine) GetComponent<PhotonView >().RPC("AudiDau",PhotonTargets.All);
         hurt = true;
         hurt1 = true;
         // Range over ints excludes 9, so taryy is 1 to 8: a 1 in 8 chance of die with full
         // knockback, otherwise half speed. Either way the push is away from the collider, and
         // vertical velocity is zeroed.
         int taryy = Random.Range (1, 9);
         if (taryy == 1) {
            die = true;
            // Knockback uses the current speed, which is 0 during sk3, so hits then push nothing.
            if (this.transform.position.x > col.transform.position.x) {
               mybody.velocity = new Vector2 (speed, 0);
            } else {
               mybody.velocity = new Vector2 (-speed, 0);
            }
         } else {
            if (this.transform.position.x > col.transform.position.x) {
               mybody.velocity = new Vector2 (speed / 2, 0);
            } else {
               mybody.velocity = new Vector2 (-speed / 2, 0);
            }
         }

      }
      if (col.tag == "da") {
         hurt = true;
         hurt1 = true;
         int taryy = Random.Range (1, 9);
         if (taryy == 1) {
            die = true;
            if (this.transform.position.x > col.transform.position.x) {
               mybody.velocity = new Vector2 (speed, 0);
            } else {
               mybody.velocity = new Vector2 (-speed, 0);
            }
         } else {
            if (this.transform.position.x > col.transform.position.x) {
               mybody.velocity = new Vector2 (speed / 2, 0);
            } else {
               mybody.velocity = new Vector2 (-speed / 2, 0);
            }
         }

      }
      if(col.tag == "cau"){
         hurt = true;
         hurt2 = true;
         int taryy = Random.Range (1, 9);
         if (taryy == 1) {
            die = true;
            if (this.transform.position.x > col.transform.position.x) {
               mybody.velocity = new Vector2 (speed, 0);
            } else {
               mybody.velocity = new Vector2 (-speed, 0);
            }
         } else {
            if (this.transform.position.x > col.transform.position.x) {
               mybody.velocity = new Vector2 (speed / 2, 0);
            } else {
               mybody.velocity = new Vector2 (-speed / 2, 0);
            }
         }
      }
      // box, len, xg, kik and pun always set die. bay, kik and pun also launch up and away, and
      // pun pushes at double speed.
      if(col.tag == "box"){
         hurt = true;
         hurt2 = true;
         die = true;
         
      }
      if (col.tag == "bay") {
         hurt = true;
         hurt1 = true;
         die = true;
         if (this.transform.position.x > col.transform.position.x) {
            mybody.velocity = new Vector2 (speed, jumpHigh);
         } else {
            mybody.velocity = new Vector2 (-speed, jumpHigh);
         }
      }
      if (col.tag == "len") {
         hurt = true;
         hurt2 = true;
         die = true;
         mybody.velocity = new Vector2 (0, jumpHigh *2);
      }

      if (col.tag == "xg") {
         hurt = true;
         hurt2 = true;
         die = true;
         mybody.velocity = new Vector2 (0, -jumpHigh*2);
      }
      if (col.tag == "kik") {
         hurt = true;
         hurt2 = true;
         die = true;
         if (this.transform.position.x > col.transform.position.x) {
            mybody.velocity = new Vector2 (speed, jumpHigh);
         } else {
            mybody.velocity = new Vector2 (-speed, jumpHigh);
         }
      }
      if (col.tag == "pun") {
         hurt = true;
         hurt2 = true;
         die = true;
         if (this.transform.position.x > col.transform.position.x) {
            mybody.velocity = new Vector2 (speed*2, jumpHigh);
         } else {
            mybody.velocity = new Vector2 (-speed*2, jumpHigh);
         }
      }
   }
   /// <summary>
   /// These re-apply every physics step while overlapping, so the hurt flags stay on and mau keeps
   /// draining until contact ends. cau also rerolls its 1 in 8 die chance each step.
   /// </summary>
   void OnTriggerStay2D(Collider2D col){
      if(col.tag == "box"){
         hurt = true;
         hurt2 = true;
         die = true;
      }
      if(col.tag == "giu"){
         hurt = true;
         hurt1 = true;

      }
      if(col.tag == "cau"){
         hurt = true;
         hurt2 = true;
         int taryy = Random.Range (1, 9);
         if (taryy == 1) {
            die = true;
            if (this.transform.position.x > col.transform.position.x) {
               mybody.velocity = new Vector2 (speed, 0);
            } else {
               mybody.velocity = new Vector2 (-speed, 0);
            }
         } else {
            if (this.transform.position.x > col.transform.position.x) {
               mybody.velocity = new Vector2 (speed / 2, 0);
            } else {
               mybody.velocity = new Vector2 (-speed / 2, 0);
            }
         }
      }

   }
   void OnCollisionStay2D(Collision2D col){
      // dinh marks touching a wall while airborne and blocks L/R movement in Update. Any other
      // contact in the same step sets it back to false.
      if (col.gameObject.tag == "wall" && ground == false) {
         dinh = true;
      } else {
         dinh = false;
      }
   }
   void OnCollisionExit2D(Collision2D col){
      if (col.gameObject.tag == "wall") {
         dinh = false;
      }
   }




   public void Left(){
     if (sk3 == false && sk2 == false) {
         // The sign of the x scale is the facing that ATTACKK and SKK2 read.
         transform.localScale = new Vector3 (-4.4f, 4.4f, 1);
       L = true;
         // Taps are counted only when not hurt, knocked down or dead, so no dash can be queued
         // then.
         if(hurt == false && die == false && chet == false){
          tapCount += 1;
         }
      }
   }
   public void Right(){
     if (sk3 == false && sk2 == false) {
         transform.localScale = new Vector3 (4.4f, 4.4f, 1);
       R = true;
          if(hurt == false && die == false && chet == false){
          tapCount += 1;
         }
      }
   }
   public void Thooi(){
      R = false;
      L = false;
      // Vertical velocity is kept, so stopping in mid-air does not cancel a fall or jump.
      mybody.velocity = new Vector2 (0, mybody.velocity.y);
   }
   public void HoiSkil(){
      hoi = true;
   }
   public void ThoiHoi(){
      hoi = false;
   }
   public void JuMp(){
      // On the ground the second check is skipped. In the air, one extra jump is allowed until
      // ground resets doubleJump.
      if (ground)
         mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
      if (!ground && !doubleJump) {
         mybody.velocity = new Vector2 (mybody.velocity.x, jumpHigh);
         doubleJump = true;
      }
   }
   public void ATTACKK(){
      // att clears itself after MaxAttTimer seconds in Update. The lunge is a quarter of speed
      // toward the facing, for example 2.5 with speed 10.
      att = true;
      if(this.transform.localScale.x>0){
         mybody.velocity = new Vector2 (speed / 4, mybody.velocity.y);
     }else{
         mybody.velocity = new Vector2 (-speed / 4, mybody.velocity.y);
      }
   }
   public void Skill1(){
      // Skill1 alone requires ground. Starting any skill zeroes its counter, which hides its bN in
      // the panel until maxN is reached again.
      if (hurt == false && sk3 == false&& sk2 == false && hoi == false && ground ) {
         t1 = 0;
         sk1 = true;
      }
  }
   public void Skill2(){
      if (hurt == false && sk3 == false&& sk1 == false && hoi == false ) {
         t2 = 0;
         sk2 = true;
         // The dash runs only outside SS, on every client through an RPC.
         if(SS == false){
            GetComponent<PhotonView>().RPC("SK2K",PhotonTargets.All);
         }
      }
   }
   [PunRPC]
   void SK2K(){
      StartCoroutine (SKK2 ());
   }
   IEnumerator SKK2(){
        
      yield return new WaitForSeconds (0.2f);
      // Runs on every client 0.2 seconds after the RPC and sets x velocity to 40 toward the
      // facing. Left and Right cannot flip the facing while sk2 is set.
      if (this.transform.localScale.x > 0) {
         mybody.velocity = new Vector2 (40 , mybody.velocity.y);
      } else {
         mybody.velocity = new  Vector2 (-40 , mybody.velocity.y);

      }
   }
   public void Skill3(){
      // Unlike Skill1, Skill3 also works in the air.
      if (hurt == false && sk1 == false&& sk2 == false && hoi == false ) {
         t3 = 0;
         sk3 = true;
      }
   }
   [PunRPC]
   void AudiDau(){
      GetComponent<AudioSource>().Play();
   }

}
