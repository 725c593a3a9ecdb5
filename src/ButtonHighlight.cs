/*
 * Swaps the target's main texture between a highlighted and a normal texture on request.
 */
using UnityEngine;

public class ButtonHighlight : MonoBehaviour {

	public GameObject target;
	public Texture2D textureHighlight;
	public Texture2D textureNotHighlight;
    public void SetHighlight()
    {
		target.renderer.material.mainTexture = textureHighlight;
	}

	public void SetNormalTexture()
    {
		target.renderer.material.mainTexture = textureNotHighlight;
	}
}
