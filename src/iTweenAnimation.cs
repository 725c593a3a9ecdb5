/*
 * Animates the object with iTween on enable and disable. It either moves its x between from.x and
 * to.x, or scales its x and y between from and to. With startDisabled, the renderer is hidden on
 * disable and shown again when a tween starts.
 */
using UnityEngine;

public class iTweenAnimation : MonoBehaviour
{
	public iTween.EaseType easetype;
	public Vector3 from;
	public Vector3 to;
	
	public float time;
	public float delay;
	
	public bool isScale;
	
	public bool onEnable;
	public bool startDisabled;
	
	Vector3 originalScale;
	public Renderer activeThis;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnEnable()
	{
		if(isScale)
		{
			// Sets the resting scale to "to" first, so ScaleFrom in AnimateIn grows from from's x
			// and y back to it.
			transform.localScale = to;
		}
		if(onEnable)
		{
			AnimateIn();
		}
	}
	
	void OnDisable()
	{
		if(onEnable)
		{
			AnimateOut();
		}
		if(startDisabled)
		{
			if(gameObject.renderer!=null)
			{
				gameObject.renderer.enabled = false;
			}
		}
	}
	public void AnimateIn()
	{
		if(!isScale)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",to.x,"time",time,"easetype",easetype,"delay",delay, "onstart","starting"));
		}
		else
		{
			iTween.ScaleFrom(gameObject,iTween.Hash("x",from.x,"y",from.y,"time",time,"easetype",easetype,"delay",delay, "onstart","starting"));
		}
		
	}
	public void AnimateOut()
	{
		if(!isScale)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",from.x,"time",time,"easetype",easetype,"delay",delay, "onstart","starting"));
		}
		else
		{
			iTween.ScaleTo(gameObject,iTween.Hash("x",from.x,"y",from.y,"time",time,"easetype",easetype,"delay",delay, "onstart","starting"));
		}
	}
	
	/// <summary>
	/// Named as each tween's onstart callback. With startDisabled it shows activeThis and this
	/// object's renderer when the tween begins.
	/// </summary>
	public void starting()
	{
		if(startDisabled)
		{
			if(activeThis!=null)
			{
				activeThis.enabled = true;
			}
			if(gameObject.renderer!=null)
			{
				gameObject.renderer.enabled = true;
			}
		}
	}
}
