/*
 * Orbits the first child Camera around this object about the world up axis at 25 degrees per
 * second, keeping it aimed at the object.
 */
using UnityEngine;
using System.Collections;
public class CameraRotation : MonoBehaviour
{

    public GameObject camera;

    void Start()
    {
        // The orbit below uses the first child Camera, which may be a different object from this
        // one.
        camera.GetComponent<Camera>().enabled = false;
        StartCoroutine("CameraSlerp");
    }

    IEnumerator CameraSlerp()
    {
        while (true)
        {
            gameObject.GetComponentInChildren<Camera>().transform.LookAt(gameObject.transform);
            gameObject.GetComponentInChildren<Camera>().transform.RotateAround(gameObject.transform.position, Vector3.up, Time.deltaTime * 25);
            yield return new WaitForSeconds(0);
        }

    }

}
