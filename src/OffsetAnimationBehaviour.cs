/*
 * Scrolls this object along its local Z at the game's current speed times speed, while the game is
 * neither ended nor in its start scene. Once Z drops below -offset, it snaps back to its starting
 * Y and Z, which makes the scroll loop.
 */
using UnityEngine;

public class OffsetAnimationBehaviour : MonoBehaviour {

	//Speed Handling
	public float offset;
	private float lvl_speed;
	private Vector3 desloc;
	
	public float speed;
	
	private float origZ;
	private float origY;
	
	public GameControl gameControl;
	
	void Start () {
		gameControl = (GameObject.FindGameObjectWithTag("GameControl")).GetComponent<GameControl>();
		origZ = transform.localPosition.z;
		origY = transform.localPosition.y;
		desloc = new Vector3();
			
		lvl_speed = -(GameObject.FindGameObjectWithTag("GameControl")).GetComponent<GameControl>().gameStartSpeed;

	}
	
	void Update () {
		if(!gameControl.gameEnded && !gameControl.startScene){
			
			// Speed is negated so a positive actualSpeed moves the object toward negative Z. For
			// example, actualSpeed 10, speed 2 and deltaTime 0.02 give a step of -0.4.
			lvl_speed = -(GameObject.FindGameObjectWithTag("GameControl")).GetComponent<GameControl>().actualSpeed;
		  	transform.Translate(0, 0, lvl_speed*Time.deltaTime*speed);
		
			if(transform.localPosition.z < -offset)
			{
				desloc.Set(transform.localPosition.x, origY, origZ);
				transform.localPosition = desloc;
				
			}
		}
	}
}
