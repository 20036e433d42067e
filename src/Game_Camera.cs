/*
 * Moves the camera between an intro pose and a gameplay pose. Start finds the objects named
 * "INpos" and "GMpos"; each frame, while Menu.GameStarted is false the camera eases toward the
 * intro pose and field of view InFocus, otherwise toward the gameplay pose and GMFocus.
 */
using UnityEngine;

public class Game_Camera : MonoBehaviour {

    public Transform InPos;
    public Transform GamPos;

    private Camera cam;

    public int InFocus = 5;
    public int GMFocus = 50;
    // Use this for initialization
    void Start () {
        cam = GetComponent<Camera>();
        InPos = GameObject.Find("INpos").transform;
        GamPos = GameObject.Find("GMpos").transform;

    }
	
	// Update is called once per frame
	void Update () {
        if (Menu.GameStarted == false)
        {
            // A blend factor of Time.deltaTime covers that fraction of the remaining gap each
            // frame, about 1/60 at 60 fps, so motion slows near the target.
            transform.position = Vector3.Lerp(transform.position, InPos.position, 1.0f * Time.deltaTime);
            transform.rotation = Quaternion.Slerp(transform.rotation, InPos.rotation, 1.0f * Time.deltaTime);
            cam.fieldOfView = Mathf.SmoothStep(cam.fieldOfView, InFocus, 5 * Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, GamPos.position, 1.0f * Time.deltaTime);
            transform.rotation = Quaternion.Slerp(transform.rotation, GamPos.rotation, 1.0f * Time.deltaTime);
            cam.fieldOfView = Mathf.SmoothStep(cam.fieldOfView, GMFocus, 5 * Time.deltaTime);
        }
    }
}
