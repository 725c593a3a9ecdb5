/*
 * Shows a face and a score during play. On Awake it hides its renderers and registers itself with
 * the scene's FacebookController, which then drives it through SetVisible, SetFace or
 * SetDefaultFace, and SetPoints.
 */
using UnityEngine;

public class FacebookGameplayBehavior : MonoBehaviour
{
	public GameObject scoreText;
	public GameObject faceTexture;
	public Texture2D textureFaceNotFound;
	private FacebookController fbController;
	private string points;

	void Awake()
	{
		SetVisible(false);
		fbController = FindObjectOfType(typeof(FacebookController)) as FacebookController;
		if (fbController != null)
		{
			fbController.SetGameplayBehaviour(this);
		}
		else
		{
			Debug.Log("fbController = null!!");
		}
	}

	void Start()
	{
	}

	public void SetVisible(bool visible)
	{
		// The three renderers are switched as one group, so the face and score never show without
		// this object.
		gameObject.renderer.enabled = visible;
		scoreText.renderer.enabled = visible;
		faceTexture.renderer.enabled = visible;
	}

	public void SetDefaultFace()
	{
		faceTexture.renderer.material.mainTexture = textureFaceNotFound;
	}

	public void SetFace(Texture2D face)
	{
		if (faceTexture != null)
		{
			faceTexture.renderer.material.mainTexture = face;
		}
	}

	public void SetPoints(string points)
	{
		if (scoreText != null)
		{
			scoreText.GetComponent<TextMesh>().text = points;
		}
	}

	/// <summary>
	/// Writes the number in decimal, e.g. 120 becomes "120".
	/// </summary>
	public void SetPoints(int points)
	{
		if (scoreText != null)
		{
			scoreText.GetComponent<TextMesh>().text = "" + points;
		}
	}
}
