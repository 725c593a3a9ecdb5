/*
 * Turns the object to face the main camera every LateUpdate. When randomAxis is non-zero, it then
 * adds a fixed extra rotation about that axis, by an angle picked once in Start from 0 to 360
 * degrees.
 */
using UnityEngine;

[AddComponentMenu("zalveDor/Look At Main Camera")]
public class LookAtMainCamera : MonoBehaviour
{

    private Camera cam;
    private float angle;
    public Vector3 randomAxis = Vector3.zero;

    void Start()
    {
        cam = Camera.mainCamera;
        if (!cam)
        {
            Debug.LogWarning("No MainCamera Found!!", gameObject);
        }

        if (randomAxis != Vector3.zero) // Rotating around random axis
        {
            angle = Random.Range(0f, 360f);
        }

    }

    void LateUpdate()
    {
        transform.LookAt(cam.transform.position);
        if (randomAxis != Vector3.zero) // Rotating around random axis
        {
            transform.Rotate(randomAxis, angle, Space.Self);
        }

    }
}
