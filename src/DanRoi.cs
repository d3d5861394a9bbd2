using UnityEngine;

public class DanRoi : MonoBehaviour
{
    public float a;
    public float b;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        a = GetComponent<Rigidbody2D>().velocity.x;
        b = GetComponent<Rigidbody2D>().velocity.y;
        Vector3 dir = new Vector3(a, b, 1);
        dir.Normalize();

        // At rest Atan2(0,0) returns 0, so the object faces along +x; the z of 1 leaves the angle
        // unchanged.
        float rotz = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.AngleAxis(rotz, Vector3.forward);

    }
}
