/*
 * SetTime destroys its GameObject once the given number of seconds has passed.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    public void SetTime(float seconds)
    {
        Destroy(gameObject, seconds);
    }
}
