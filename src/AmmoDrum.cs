/*
 * Keeps an ordered list of bullet transforms: Awake gathers children whose names start with "B",
 * AddBullet appends a new instance parented to the drum, and UnParentBullet fires from the front
 * of the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AmmoDrum : MonoBehaviour
{
    public GameObject Bullet;
    public List<Transform> Bullets = new List<Transform>();

    void Awake()
    {
        Transform[] allChildren = GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            if (child.name.StartsWith("B"))
            {
                Bullets.Add(child);
            }
        }
    }

    public void AddBullet()
    {
        GameObject Bl = Instantiate(Bullet);
        Bl.transform.SetParent(transform);
        Bullets.Add(Bl.transform);
    }
    public void UnParentBullet()
    {
        // The front bullet is moved to the drum's grandparent before Shoot, so it leaves the drum;
        // an empty list makes Bullets[0] throw.
        Bullets[0].transform.SetParent(transform.parent.transform.parent);
        Shoot(Bullets[0].gameObject);
        Bullets.RemoveAt(0);
    }

    public void Shoot(GameObject bullet)
    {
        bullet.GetComponent< Animator>().SetTrigger("Shoot");
        bullet.gameObject.AddComponent<DestroyAfterTime>();
        bullet.gameObject.GetComponent<DestroyAfterTime>().SetTime(1.0f);
    }

}
