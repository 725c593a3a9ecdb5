/*
 * Spins the object every frame by speed degrees per second about each axis, in its own or in world
 * space as relativeRotation picks. It spins only when the quality flag read in Awake is on, or
 * when forceOn is set.
 */
using UnityEngine;

public class RotateObjectBehaviour : MonoBehaviour {
	
	private Transform this_transform;
	public Vector3 speed;
	public enum Relative {World, Self};
	public Relative relativeRotation = Relative.Self;
	private bool quality;
	public bool forceOn;

    void Awake()
    {
        // The flag is read only here, so a later change to the quality setting has no effect on
        // this component.
        quality = ApplicationController.instance.GetQualityOn();
    }

	// Use this for initialization
	void Start () {
		this_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(quality || forceOn)
		{
			if(relativeRotation == Relative.Self)
			{
				this_transform.Rotate(speed * Time.deltaTime, Space.Self);
			}
			else
			{
				this_transform.Rotate(speed * Time.deltaTime,Space.World);
			}
		}
	}
}
