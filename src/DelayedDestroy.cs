/*
 * Removes the attached game object destructionTime seconds after it starts updating, through
 * Unity's delayed Destroy call.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;


[Serializable]
public class DelayedDestroy : MonoBehaviour
{
    public float destructionTime;

    public DelayedDestroy()
    {
    }

    public  void Update()
    {
        UnityEngine.Object.Destroy(this.gameObject, this.destructionTime);
    }

    public  void Main()
    {
    }
}
