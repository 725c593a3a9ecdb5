/*
 * While gazed at, fills the gaze circle over timeToUse seconds, then sends message to target and
 * restarts the count. Holding the gaze repeats the message every timeToUse seconds, and looking
 * away resets timer and fill. Start needs Gaze.instance to be set.
 */
using UnityEngine;

public class PointSendMessage : MonoBehaviour
{
	public GameObject target;
	public string message;
	float ttlCount;
	bool triggered;
	bool triggeredLastFrame;
	GameObject gazeGameObject;
	Gaze gaze;
	
	public bool modifyGaze;
	
	public float timeToUse = 3;
	
	// Use this for initialization
	void Start ()
	{
		ttlCount = 0;
		gazeGameObject = Gaze.instance.gameObject;
		gaze = Gaze.instance;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(triggered)
		{
			ttlCount += Time.deltaTime;
			gaze.circle.fillAmount  = (ttlCount/timeToUse);
			if(ttlCount > timeToUse)
			{
				ttlCount = 0;
				target.SendMessage(message);
						}
		}
	}
	
	public void SetGazedAt(bool gazedAt)
	{
		triggered = gazedAt;
		if(modifyGaze)
		{
			gazeGameObject.SetActive(gazedAt);
		}
		if(!triggered)
		{
			ttlCount = 0;
			gaze.circle.fillAmount = 0;
		}
	}
}
