/*
 * Scrolls the main texture offset of this object's Skybox material by offsetSpeedX and
 * offsetSpeedY per second. Start caches the material and the starting offset, so a Skybox must sit
 * on the same object.
 */
using UnityEngine;

public class MoveOffsetSkybox : MonoBehaviour
{
	public float offsetSpeedX;
	public float offsetSpeedY;
	
	Vector2 offset;
	Skybox skybox;
	Material skyboxMaterial;
	// Use this for initialization
	void Start()
	{
		skybox = gameObject.GetComponent<Skybox>();
		offset = skybox.material.mainTextureOffset;
		skyboxMaterial = skybox.material;
	}
	
	void LateUpdate()
	{
		offset.x += offsetSpeedX * Time.deltaTime;
		offset.y += offsetSpeedY * Time.deltaTime;
		
		
		// Subtracting the integer part keeps each offset within (-1, 1), so -1.6 becomes -0.6.
		if (Mathf.Abs(offset.x) > 1)
		{
			offset.x -= (int)offset.x;
		}
		if (Mathf.Abs(offset.y) > 1)
		{
			offset.y -= (int)offset.y;
		}
		
		skyboxMaterial.mainTextureOffset = offset;
	}
}
