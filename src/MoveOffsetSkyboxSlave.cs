/*
 * Each LateUpdate copies the master Skybox's main texture offset onto this object's own Skybox
 * material, so both skies scroll together.
 */
using UnityEngine;

public class MoveOffsetSkyboxSlave : MonoBehaviour
{
	public Skybox master;
	
	
	Skybox skybox;
	Material skyboxMaterial;
	// Use this for initialization
	void Start()
	{
		skybox = gameObject.GetComponent<Skybox>();
		skyboxMaterial = skybox.material;


	}
	
	void LateUpdate()
	{
		skyboxMaterial.mainTextureOffset = master.material.mainTextureOffset;
	}
}
