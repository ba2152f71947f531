/*
 * Shows a cleared-all-toys message, destroys the object named Control, then loads the TITLE scene
 * five seconds later.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class victorytext : MonoBehaviour
{
    public virtual IEnumerator Start()
    {
        GetComponent<GUIText>().text = "You've cleared all the toys!";
        Destroy(GameObject.Find("Control"));
        // Start runs as a coroutine, so this wait delays the scene load without stalling frames.
        yield return new WaitForSeconds(5);
        Application.LoadLevel("TITLE");
    }
}
