/*
 * Shrinks a cube every frame by a fixed fraction of its starting size while it spins about a
 * random axis, and destroys it once its scale would reach zero.
 */
using System;
using UnityEngine;

public class BackgroundCube : MonoBehaviour
{
    public float DecaySpeed = 1;
    public float RotationSpeed = 1;

    private float startScale;
    private Vector3 axis;


    void Start()
    {
        startScale = transform.localScale.x;
        axis = Quaternion.Euler(UnityEngine.Random.Range(0, 359), UnityEngine.Random.Range(0, 359), UnityEngine.Random.Range(0, 359))*Vector3.forward;
    }


    void Update()
    {
        // With DecaySpeed 1 the whole start scale is lost in one second: a start scale of 2 at 60
        // fps loses about 0.033 per frame.
        var scale = transform.localScale.x - DecaySpeed*Time.deltaTime*startScale;
        if (scale <= 0)
        {
            Destroy(gameObject);
            return;
        }
        transform.localScale = Vector3.one*scale;
		
        transform.RotateAroundLocal(axis, RotationSpeed*360*Mathf.Deg2Rad*Time.deltaTime);
    }
}
