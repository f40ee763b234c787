/*
 * Spawns copies of prefab at this object's position on a fixed interval. Each copy gets a random
 * yaw and, when it has a Rigidbody, a random push drawn from the per-axis min/max ranges.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;


[Serializable]
public class ForceSpawner : MonoBehaviour
{
    public GameObject prefab;
    public float xForceMin;
    public float xForceMax;
    public float yForceMin;
    public float yForceMax;
    public float zForceMin;
    public float zForceMax;
    private float randomForceX;
    private float randomForceY;
    private float randomForceZ;
    public float interval;
    private float nextEmit;

    public ForceSpawner()
    {
        this.xForceMin = -200;
        this.xForceMax = 200;
        this.yForceMin = 400;
        this.yForceMax = 500;
    }

    public  void Start()
    {
        this.nextEmit = this.interval;
    }

    public  void FixedUpdate()
    {
        this.randomForceX = UnityEngine.Random.Range(this.xForceMin, this.xForceMax);
        this.randomForceY = UnityEngine.Random.Range(this.yForceMin, this.yForceMax);
        this.randomForceZ = UnityEngine.Random.Range(this.zForceMin, this.zForceMax);
        // Forces are rolled every physics step, but an object spawns only once level time passes
        // nextEmit. Advancing nextEmit by interval keeps the schedule, so interval 2 spawns just
        // after 2, 4 and 6 seconds; an interval of 0 spawns on every step.
        if (Time.timeSinceLevelLoad <= this.nextEmit)
        {
            return;
        }
        this.nextEmit += this.interval;
        this.MakeObject();
    }

    public  void MakeObject()
    {
        GameObject spawned = (GameObject) UnityEngine.Object.Instantiate(this.prefab, this.transform.position, Quaternion.Euler(0f, (float) UnityEngine.Random.Range(0, 360), 1f));
        if (spawned.GetComponent<Rigidbody>())
        {
            spawned.GetComponent<Rigidbody>().AddForce(new Vector3(this.randomForceX, this.randomForceY, this.randomForceZ));
        }
    }

    public  void Main()
    {
    }
}
