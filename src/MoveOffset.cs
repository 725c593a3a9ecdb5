/*
 * Scrolls the main texture offset of the renderer's material by offsetSpeedX and offsetSpeedY per
 * second, starting from the material's current offset.
 */
using UnityEngine;

public class MoveOffset : MonoBehaviour
{
	public float offsetSpeedX;
	public float offsetSpeedY;
	
	Vector2 offset;

	// Use this for initialization
	void Start()
	{
		offset = gameObject.renderer.material.mainTextureOffset;
	}
	
	void LateUpdate()
	{
		offset.x += offsetSpeedX * Time.deltaTime;
		offset.y += offsetSpeedY * Time.deltaTime;
		
		
		// Subtracting the integer part keeps each component within (-1, 1), so 2.3 becomes 0.3 and
		// -1.4 becomes -0.4, and the value never grows without bound.
		if (Mathf.Abs(offset.x) > 1)
		{
			offset.x -= (int)offset.x;
		}
		if (Mathf.Abs(offset.y) > 1)
		{
			offset.y -= (int)offset.y;
		}
		
		gameObject.renderer.sharedMaterial.mainTextureOffset = offset;
	}
}
