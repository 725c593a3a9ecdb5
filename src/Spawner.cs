/*
 * On a recognized tap, spawns a prefab cube under Container two units out from the tapped surface
 * along its normal. The cube is scaled by Scale and tinted a random color.
 */
using UnityEngine;
using TouchScript.Events;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class Spawner : MonoBehaviour
{
	public Transform CubePrefab;
	public Transform Container;
	public float Scale = .5f;
	
	void Start()
	{
		GetComponent<TapGesture>().StateChanged += HandleStateChanged;
	}
	
	void HandleStateChanged (object sender, GestureStateChangeEventArgs e)
	{
		if (e.State == Gesture.GestureState.Recognized)
		{
			var tap = sender as TapGesture;
			RaycastHit hit;
			tap.GetTargetHitResult(out hit);
			var color = new Color(Random.value, Random.value, Random.value);

			var newCube = Instantiate(CubePrefab) as Transform;
			newCube.parent = Container;
			newCube.name = "Cube";
			// Uniform scale taken from the prefab's own x scale: a prefab of 2 with Scale 0.5
			// gives 1 on every axis.
			newCube.localScale = Vector3.one * Scale * newCube.localScale.x;
			newCube.position = hit.point + hit.normal * 2;
			newCube.renderer.material.color = color;
		}
	}
}
