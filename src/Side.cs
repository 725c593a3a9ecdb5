/*
 * Drags the object along its own up axis toward a target that Update eases toward, never below its
 * starting position. On a began or changed pan, the world drag is projected onto the local up
 * axis, converted into the parent's space and added to the target.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class Side : MonoBehaviour
{
    private Vector3 startPosition;
    private Vector3 targetPosition;
    public float Speed = 10;


    private void Start()
    {
        startPosition = targetPosition = transform.localPosition;
        GetComponent<PanGesture>().StateChanged += OnStateChanged;
    }


    void Update()
    {
        var delta = Speed*Time.deltaTime;
        // Covers a fixed fraction of the remaining gap each frame: Speed 10 at 1/60 s moves about
        // 17% of the way.
        transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition, delta);
    }
	

    private void OnStateChanged(object sender, GestureStateChangeEventArgs e)
    {
        switch (e.State)
        {
            case Gesture.GestureState.Began:
            case Gesture.GestureState.Changed:
                var pan = sender as PanGesture;
                Debug.DrawRay(transform.position, pan.WorldTransformPlane.normal);
                Debug.DrawRay(transform.position, pan.WorldDeltaPosition.normalized);
                var position = new Vector3(0, transform.InverseTransformDirection(pan.WorldDeltaPosition).y, 0);
                targetPosition += transform.parent.InverseTransformDirection(transform.TransformDirection(position));
                // Maps the offset from start back to the object's own frame. A negative up
                // component means the target was dragged below start, so it snaps back to start.
                if (transform.InverseTransformDirection(transform.parent.TransformDirection(targetPosition-startPosition)).y < 0) targetPosition = startPosition;
                break;
        }
    }
}
