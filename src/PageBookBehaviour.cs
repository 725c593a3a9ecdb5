/*
 * When it starts, a page hides each picture BookManager has not found and shows black-and-white
 * with the locked skate; if all are found, it shows colour and the unlocked skate.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageBookBehaviour : MonoBehaviour 
{
	public List<GameObject> pictures;
	public List<GameObject> bgPictures;
	public GameObject bgPageRGB;

	public Shader rgbShader;
	public Shader bWShader;

	BookManager bookManager;

	public GameObject lockedSkate;
	public GameObject unlockedSkate;

	// Use this for initialization
	void Start () 
	{
		bookManager = FindObjectOfType(typeof(BookManager)) as BookManager;

		foreach (GameObject picture in pictures) 
		{
			if(!bookManager.IsFounded(picture))
			{
				picture.SetActive(false);
				// sharedMaterial changes the material asset itself, so every renderer using it
				// gets this shader.
				bgPageRGB.renderer.sharedMaterial.shader = bWShader;
				lockedSkate.SetActive(true);
				unlockedSkate.SetActive(false);
				completed = false;
			}
		}

		if(completed)
		{
			bgPageRGB.renderer.sharedMaterial.shader = rgbShader;
			bgPageRGB.SetActive(true);
			lockedSkate.SetActive(false);
			unlockedSkate.SetActive(true);
		}
		
	}

	private bool completed = true;
}
