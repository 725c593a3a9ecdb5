/*
 * While gazed at, fills the gaze circle over timeToUse seconds and then loads sceneName; looking
 * away resets the timer and the fill. Start reads Gaze.instance, so a Gaze must have awakened
 * first.
 */
using UnityEngine;

public class PointChangeScene : MonoBehaviour
{
	public string sceneName;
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
			// With timeToUse 3, gazing for 1.5 s fills the circle to 0.5.
			gaze.circle.fillAmount  = (ttlCount/timeToUse);
			if(ttlCount > timeToUse)
			{
				ttlCount = 0;
				Application.LoadLevel(sceneName);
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
