/*
 * Launches the player upward when its tagged collider enters this trigger, playing the effect and
 * signalling the jump state machine first.
 */
using UnityEngine;

public class MushroomJump : MonoBehaviour 
{

	private PlayerBehaviour player;
	public Animation fx;
	public string throwSide;
	



	private void Awake()
	{
		if(Application.loadedLevelName.Contains("Level")){
		}
	}
	
	private void Init()
	{
		player = (GameObject.FindGameObjectWithTag("Player")).GetComponent<PlayerBehaviour>();
	}
	
	private void Update()
	{
	}


	private void OnTriggerEnter(Collider other) 	
	{
		if(other.gameObject.CompareTag("Player"))
		{
			// Resolves player on every contact, before the lines below dereference it.
			Init();
			fx.Play();
			
			player.jumpFsm.Fsm.Event("mushroom");
			
			// Adds 3000 units of upward force in the default Force mode.
			player.rigidbody.AddForce(0,3000,0);
			
		}
		
	}
	
	
}
