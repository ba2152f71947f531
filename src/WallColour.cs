using UnityEngine;

using System;

[Serializable]
public class WallColour : MonoBehaviour
{
    float time;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // A time of zero or less means no flash is running, so the colour is left alone.
        if (!(time <= 0))
        {
            time -= Time.deltaTime;
            // The flash ends once time reaches zero, as the check above takes it to have ended.
            if (!(time > 0))
                GetComponent<Renderer>().material.color = Color.white;
        }
    }

    public virtual void SetColour(float t)
    {
        // Calling again mid-flash restarts the countdown from t.
        GetComponent<Renderer>().material.color = Color.red;
        time = t;
    }
}
