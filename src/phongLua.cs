/*
 * Whenever enabled, spawns skil1 at ban's x and y, keeping skil1's own z and rotation.
 */
using UnityEngine;

public class phongLua : MonoBehaviour
{
    public GameObject skil1;
    public Transform ban;

    private void OnEnable()
    {
        Instantiate(skil1, new Vector3(ban.transform.position.x, ban.transform.position.y, skil1.transform.position.z), skil1.transform.rotation);
    }
}
