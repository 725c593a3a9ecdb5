/*
 * Scrolls the "_Texture2" offset of the renderer's shared material by offsetSpeedX and
 * offsetSpeedY per second, starting from zero because Start reads nothing.
 */
using UnityEngine;

public class MoveOffsetSecondTexture : MonoBehaviour
{
	public float offsetSpeedX;
	public float offsetSpeedY;
	
	Vector2 offset;

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		offset.x += offsetSpeedX * Time.deltaTime;
		offset.y += offsetSpeedY * Time.deltaTime;
		
		
		// Wraps each component back into (-1, 1) by subtracting its integer part, so 1.25 becomes
		// 0.25.
		if (Mathf.Abs(offset.x) > 1)
		{
			offset.x -= (int)offset.x;
		}
		if (Mathf.Abs(offset.y) > 1)
		{
			offset.y -= (int)offset.y;
		}
		
		gameObject.renderer.sharedMaterial.SetTextureOffset("_Texture2",offset);
	}
}
