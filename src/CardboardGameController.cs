/*
 * Turns head tilt from the Cardboard head pose, or device acceleration, into player movement,
 * gated by GameControl's mode flags and the end of the intro. Outside downhill mode, a fast enough
 * head roll or pitch beyond set limits fires a lane change, jump or move down on SwipeScript. In
 * downhill mode, roll or, without VR, the accelerometer slides the character sideways within a
 * clamped range and reports its position to GameControl. Entering a rail shows a HUD and pauses
 * cardboard steering in VR or accelerometer steering in downhill mode until a rail exit restores
 * it.
 */
using UnityEngine;

public class CardboardGameController : MonoBehaviour
{
	public bool allowCardboardMove
	{
		set
		{
			_allowCardboardMove = value;
		}
		get 
		{
			return _allowCardboardMove;	
		}
	}
	
	public bool allowAccelerometerMove
	{
		set
		{
			_allowAccelerometerMove = value;
		}
		get 
		{
			return _allowAccelerometerMove;	
		}
	}

	Cardboard cardboard;
	SwipeScript swipeController;
	GameControl gameControl;
	
	/// <summary>
	/// Limits in degrees on the 0 to 360 Euler scale, checked together with the fixed 85 and 275
	/// bounds in Update.
	/// </summary>
	public float rightAngleLimit;
	public float leftAngleLimit;
	public float upAngleLimit;
	public float downAngleLimit;
	
	/// <summary>
	/// Minimum head speed, in degrees per second, needed to trigger a move.
	/// </summary>
	public float minAccelToTriggerUpDown;
	public float minAccelToTriggerRightLeft;
	
	 float lastFrameAngleX;
	 float lastFrameAngleZ;
	
	bool _allowCardboardMove;
	bool _allowAccelerometerMove;
	
	public float minSidePosition;
	public float maxSidePosition;
	
	public float accelSideSpeedAccelerometer;
	public float accelSideSpeedCardBoard;
	
	public GameObject MainCharacterObject;
	
	bool onRail;
	
	public GameObject hudRail; 
	public GameObject railPointer;
	
	public float pointerMaxAngle;
	public float pointerMinAngle;
	
	public float minRailAngleToFall;
	
	public GameObject insaneHud;
	public GameObject downhillHud;
	
	public DownhillTriggerDetectorSide left;
	public DownhillTriggerDetectorSide right;
	/// <summary>
	/// Finds the Cardboard, SwipeScript and GameControl in the scene and hides both HUDs. In VR it
	/// also disables the standalone and touch input modules and shows the HUD for the current mode.
	/// </summary>
	void Awake()
	{
		cardboard =(Cardboard) FindObjectOfType(typeof(Cardboard));
		swipeController = (SwipeScript) FindObjectOfType(typeof(SwipeScript));
		gameControl = (GameControl) FindObjectOfType(typeof(GameControl));
		
		insaneHud.SetActive(false);
		downhillHud.SetActive(false);
		
		if(gameControl.useVirtualReality)
		{
			((UnityEngine.EventSystems.StandaloneInputModule)UnityEngine.Object.FindObjectOfType(typeof(UnityEngine.EventSystems.StandaloneInputModule))).enabled = false;
			((UnityEngine.EventSystems.TouchInputModule)UnityEngine.Object.FindObjectOfType(typeof(UnityEngine.EventSystems.TouchInputModule))).enabled = false;
			
			if(gameControl.isDownHillMode)
			{
				downhillHud.SetActive(true);
			}
			else
			{
				insaneHud.SetActive(true);
			}
		}
		
	}
	
	float lastFrameAccPositionDEBUG = 0;
	
	void Update()
	{
		if(_allowCardboardMove && gameControl.introAnimationEnded)
		{
			float angleY = cardboard.HeadPose.Orientation.eulerAngles.y;
			float angleX = cardboard.HeadPose.Orientation.eulerAngles.x;
			float angleZ = cardboard.HeadPose.Orientation.eulerAngles.z;
			
			if(!gameControl.isDownHillMode)
			{
				// Angle change since the last frame divided by deltaTime gives degrees per second,
				// so a 5 degree roll in a 1/60 s frame scores 300. On the 0 to 360 scale, a roll
				// under 85 counts as left and one over 275 counts as right.
				if((Mathf.Abs(Mathf.DeltaAngle(lastFrameAngleZ, angleZ))/Time.deltaTime) > minAccelToTriggerRightLeft
					&& angleZ<leftAngleLimit && angleZ < 85)
				{
						GoToLeft();
				}
				else if((Mathf.Abs(Mathf.DeltaAngle(lastFrameAngleZ, angleZ))/Time.deltaTime) > minAccelToTriggerRightLeft
					&& angleZ > rightAngleLimit && angleZ > 275)
				{
						GoToRight();
				}
				
				if((Mathf.Abs(Mathf.DeltaAngle(lastFrameAngleX, angleX))/Time.deltaTime) > minAccelToTriggerUpDown
					&& angleX<downAngleLimit && angleX < 85)
				{
						GoDown();
				}
				else if((Mathf.Abs(Mathf.DeltaAngle(lastFrameAngleX, angleX))/Time.deltaTime) > minAccelToTriggerUpDown
					&& angleX > upAngleLimit && angleX > 275)
				{
						GoUp();
				}
			}
			else
			{
				// Converts roll into a signed amount. A roll of 10 gives -10, a roll of 350 gives
				// +10, and angles from 85 to 275 give 0.
				float desiredDir = 0;
				if(angleZ<85)
				{
					desiredDir = -angleZ;
				}
				if(angleZ > 275)
				{
					desiredDir = 360 -angleZ;
				}
			
				// The step is speed times tilt times deltaTime, followed by clamping x to
				// minSidePosition..maxSidePosition.
				MainCharacterObject.transform.localPosition += new Vector3(accelSideSpeedCardBoard*desiredDir*Time.deltaTime,0,0);
				if(MainCharacterObject.transform.localPosition.x > maxSidePosition)
				{
					MainCharacterObject.transform.localPosition = new Vector3(maxSidePosition,MainCharacterObject.transform.localPosition.y,MainCharacterObject.transform.localPosition.z);
				}
				if(MainCharacterObject.transform.localPosition.x < minSidePosition)
				{
					MainCharacterObject.transform.localPosition = new Vector3(minSidePosition,MainCharacterObject.transform.localPosition.y,MainCharacterObject.transform.localPosition.z);
				}
			}
			
			// Updated only while cardboard movement runs. After a pause, the first speed check
			// compares against the angles seen before the pause.
			lastFrameAngleX = angleX;
			lastFrameAngleZ = angleZ;
		}
		
		// Accelerometer steering runs only in downhill mode without VR. Unlike the head path, its
		// step is not scaled by deltaTime.
		if(gameControl.isDownHillMode &&  gameControl.introAnimationEnded && _allowAccelerometerMove && !gameControl.useVirtualReality)
		{
			float accX = Input.acceleration.x;
			
			// && binds tighter than ||, so a positive tilt is ignored while the right detector is
			// on, and a negative one while the left is on.
			if(accX > 0 && !right.triggerON || accX < 0 && !left.triggerON)
			{
				MainCharacterObject.transform.localPosition += new Vector3(accelSideSpeedAccelerometer*accX,0,0);
			}
			if(MainCharacterObject.transform.localPosition.x > maxSidePosition)
			{
				MainCharacterObject.transform.localPosition = new Vector3(maxSidePosition,MainCharacterObject.transform.localPosition.y,MainCharacterObject.transform.localPosition.z);
			}
			if(MainCharacterObject.transform.localPosition.x < minSidePosition)
			{
				MainCharacterObject.transform.localPosition = new Vector3(minSidePosition,MainCharacterObject.transform.localPosition.y,MainCharacterObject.transform.localPosition.z);
			}
			
			// Maps the clamped x to 0..1 for the camera: with a range of -2..2, x 1 gives 0.75.
			float characterPosPct = (MainCharacterObject.transform.localPosition.x-minSidePosition)/ ((maxSidePosition-minSidePosition));
			
			gameControl.DownhillCameraPositionByPlayer(characterPosPct);
		}

		// Pressing Space enters a rail from the keyboard.
		if(Input.GetKeyDown(KeyCode.Space))
		{
			EnterRail();
			Debug.Log("enter Rail");
		}
	}
		
	void GoToRight()
	{
		swipeController.MoveToRight();
	}
	
	void GoToLeft()
	{
		swipeController.MoveToLeft();
	}
	
	void GoUp()
	{
		swipeController.Jump();
	}
	
	void GoDown()
	{
		swipeController.MoveDown();
	}

	/// <summary>
	/// Outside VR, reparents the rail HUD to the main camera with zero local rotation and its
	/// previous local position so it follows the view. It then shows the HUD, turns off the current
	/// steering input and resets the pointer rotation.
	/// </summary>
	public void EnterRail()
	{
		if(!gameControl.useVirtualReality)
		{
			Vector3 localPos = hudRail.transform.localPosition;
			
			hudRail.transform.parent = Camera.main.transform;
			hudRail.transform.localEulerAngles = Vector3.zero;
			hudRail.transform.localPosition = localPos;
		}
		
		onRail = true;
		hudRail.SetActive(true);
		if(gameControl.useVirtualReality)
		{
			_allowCardboardMove = false;
		}
		else if(gameControl.isDownHillMode)
		{
			_allowAccelerometerMove = false;
		}
		
		railPointer.transform.localEulerAngles = new Vector3(0,0,0);
	}
	
	/// <summary>
	/// Both exits clear onRail, hide the HUD and re-enable whichever input EnterRail turned off.
	/// They differ only in their log text.
	/// </summary>
	void ExitRailSucceful()
	{
		Debug.Log("Rail Exit --- Prize");
		onRail = false;
		hudRail.SetActive(false);
		if(gameControl.useVirtualReality)
		{
			_allowCardboardMove = true;
		}
		else if(gameControl.isDownHillMode)
		{
			_allowAccelerometerMove = true;
		}
	}
	
	void ExitRailFail()
	{
		Debug.Log("Rail Exit --- Fail");
		onRail = false;
		hudRail.SetActive(false);
		if(gameControl.useVirtualReality)
		{
			_allowCardboardMove = true;
		}
		else if(gameControl.isDownHillMode)
		{
			_allowAccelerometerMove = true;
		}
	}

	/// <summary>
	/// Reaching the end of a rail counts as a successful exit.
	/// </summary>
	public void EndOfRail()
	{
		ExitRailSucceful();
	}
}
