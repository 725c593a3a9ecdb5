using UnityEngine;

// Base of the track pickups: Init once when its block is set up, ActivateCollectable each time the block is placed.
public class CollectableBehaviour : MonoBehaviour {

	public virtual void Init(){
	}

	public virtual void ActivateCollectable(){
		gameObject.SetActive(true);
	}
}
