/*
 * Waits de seconds, launches the body with a random horizontal speed and upward speed jump, sets
 * its gravity scale to 5 once it falls, and schedules its destruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LenDan : MonoBehaviour
{
    public float speed;
    public float jump;
    public float de;
    public float die;
    public float a;
    public float b;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Phong());
    }

   

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<Rigidbody2D>().velocity.y <= 0)
        {
            GetComponent<Rigidbody2D>().gravityScale = 5;
        }
        Destroy(gameObject, die);
    }
    IEnumerator Phong()
    {
        yield return new WaitForSeconds(de);
        // With a = 2 and b = 3, speed lands between -2 and 3.
        speed = Random.Range(-a, b);
        GetComponent<Rigidbody2D>().velocity=new Vector2(speed,jump);
    }
}
