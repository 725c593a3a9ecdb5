/*
 * On a recognized tap, splits the cube into eight half-size prefab copies that share one random
 * color, take random velocities and keep this cube's parent, then destroys it. A cube at x scale
 * 0.05 or less just vanishes without children.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;

public class Breaker : MonoBehaviour
{
    public Transform CubePrefab;
    public float Power = 10;

    /// <summary>
    /// One sign pattern per cube corner, giving each of the eight pieces its own offset from the
    /// center.
    /// </summary>
    private Vector3[] directions =
    {
        new Vector3(1, -1, 1),
        new Vector3(-1, -1, 1),
        new Vector3(-1, -1, -1),
        new Vector3(1, -1, -1),
        new Vector3(1, 1, 1),
        new Vector3(-1, 1, 1),
        new Vector3(-1, 1, -1),
        new Vector3(1, 1, -1)
    };


    private void Start()
    {
        GetComponent<TapGesture>().StateChanged += HandleStateChanged;
    }


    private void HandleStateChanged(object sender, GestureStateChangeEventArgs e)
    {
        if (e.State == Gesture.GestureState.Recognized)
        {
            if (transform.localScale.x > 0.05f)
            {
                var color = new Color(Random.value, Random.value, Random.value);
                for (var i = 0; i < 8; i++)
                {
                    var newCube = Instantiate(CubePrefab) as Transform;
                    newCube.parent = transform.parent;
                    newCube.name = "Cube";
                    newCube.localScale = 0.5f * transform.localScale;
                    // The offset is in this cube's local space: a child of scale 0.5 sits at 0.05
                    // times its corner direction before TransformPoint applies this cube's
                    // position, rotation and scale.
                    newCube.position = transform.TransformPoint(newCube.localScale.x / 10 * directions[i]);
                    newCube.rigidbody.velocity = Power * Random.insideUnitSphere;
                    newCube.renderer.material.color = color;
                }
            }
            Destroy(gameObject);
        }
    }
}
