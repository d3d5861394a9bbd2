/*
 * Signs the local user in to Unity's Social platform at start and logs whether authentication
 * succeeded.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
public class PlayServe : MonoBehaviour
{
    private static Action<bool> kb;
    void Start()
    {
        LogIN();
    }
    public void LogIN()
    {
        // Either outcome only writes a log message; no other state changes.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("You've successfully logged in");
            }
            else
            {
                Debug.Log("Login failed for some reason");
            }
        });
    }
}
