/*
 * Loads the scene named Init when this object's collider is clicked and released over it.
 */
using UnityEngine;

using System;

[Serializable]
public class StartGame : MonoBehaviour
{
    public virtual void OnMouseUpAsButton()
    {
        Application.LoadLevel("Init");
    }
}
