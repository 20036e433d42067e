/*
 * Fetches the Manager on the object tagged "Manager" at start; triggers are ignored.
 */
using UnityEngine;

public class DestroyOnContact : MonoBehaviour {
	
	public Manager gameManager;

	// Use this for initialization
	void Start () {
        gameManager = GameObject.FindWithTag("Manager").GetComponent<Manager>();
		
	}
	void OnTriggerEnter(Collider other)
	{
		}
}
