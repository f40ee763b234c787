/*
 * Test scene helpers that spawn ship, missile and laser prefabs and lay them out in a grid in
 * front of their roots. Each Add call instantiates one more object and then repositions the whole
 * list. Spacing therefore depends on columnCount and rowCount, while each object's slot depends on
 * its index in the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestEffect : MonoBehaviour {
    public Transform shipRoot, missileRoot, laserRoot, laserFrom, laserTo;
    public GameObject shipPrefab, missilePrefab, laserPrefab, colliderPrefab;
    public List<Transform> ships = new List<Transform>();
    public List<Transform> missiles = new List<Transform>();
    public List<Transform> laserFroms = new List<Transform>();
    public List<Transform> laserTos = new List<Transform>();
    public float halfHeight = 20;
    public float halfWidth = 37;
    public float forward = 50;
    public int columnCount = 10;
    public int rowCount = 10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void AddShip()
    {
        GameObject ship = (GameObject)Instantiate(shipPrefab);
        Helpers.SetParent(ship.transform, shipRoot);
        ships.Add(ship.transform);

        // The gaps split the full width and height into columnCount + 1 and rowCount + 1 steps.
        // With the defaults these are 74/11 ≈ 6.73 and 40/11 ≈ 3.64.
        float xGap = halfWidth * 2 / (columnCount + 1);
        float yGap = halfHeight * 2 / (rowCount + 1);
        for(int i = 0; i < ships.Count; i ++)
        {
            int x = i % columnCount;
            int y = i / columnCount;
            // With ten columns, index 12 lands at column 2, row 1: (-37 + 13.45, 20 - 3.64, 50) ≈
            // (-23.5, 16.4, 50).
            ships[i].localPosition = new Vector3(-halfWidth + x * xGap, halfHeight - y * yGap, forward);
        }
    }



    public void AddMissile()
    {
        GameObject missile = (GameObject)Instantiate(missilePrefab);
        Helpers.SetParent(missile.transform, missileRoot);
        missiles.Add(missile.transform);

        float xGap = halfWidth * 2 / (columnCount + 1);
        float yGap = halfHeight * 2 / (rowCount + 1);
        for (int i = 0; i < missiles.Count; i++)
        {
            int x = i % columnCount;
            int y = i / columnCount;
            missiles[i].localPosition = new Vector3(-halfWidth + x * xGap, halfHeight - y * yGap, forward);
        }
    }
   


    public void AddLaser()
    {
        GameObject laser = (GameObject)Instantiate(laserPrefab);
        laser.transform.position = Vector3.zero;
        GameObject fromCol = (GameObject)Instantiate(colliderPrefab);
        GameObject toCol = (GameObject)Instantiate(colliderPrefab);
        Helpers.SetParent(fromCol.transform, laserFrom);
        Helpers.SetParent(toCol.transform, laserTo);
        laserFroms.Add(fromCol.transform);
        laserTos.Add(toCol.transform);

        float xGap = halfWidth * 2 / (columnCount + 1);
        float yGap = halfHeight * 2 / (rowCount + 1);
        for (int i = 0; i < laserFroms.Count; i++)
        {
            int x = i % columnCount;
            int y = i / rowCount;
            // Each laser runs along x from -halfWidth to +halfWidth. i % columnCount steps it down
            // by yGap, and i / rowCount pushes it deeper in z by xGap.
            laserFroms[i].localPosition = new Vector3(-halfWidth, halfHeight - x * yGap, forward + y * xGap);
            laserTos[i].localPosition = new Vector3(halfWidth, halfHeight - x * yGap, forward + y * xGap);
        }


        // The Laser component is wired to the new collider endpoints before the Raycast message is
        // sent and the object is activated.
        Laser la = laser.GetComponent<Laser>();
        la.fromPos = fromCol.transform;
        la.toPos = toCol.transform;
        la.toCollider = toCol.GetComponentInChildren<Collider>();
        la.fromCollider = fromCol.GetComponentInChildren<Collider>();
        
        // DontRequireReceiver lets the message pass silently when no Raycast method exists.
        laser.SendMessage("Raycast",SendMessageOptions.DontRequireReceiver);
        laser.SetActive(true);
    }
}
