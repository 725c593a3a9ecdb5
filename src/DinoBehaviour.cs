/*
 * Fills one dino card with its name, portrait and background. An unowned dino hides its portrait.
 * An owned exclusive dino hides the form banner. A non-exclusive dino hides both banners, so only
 * an unowned exclusive dino keeps both banners as the prefab set them.
 */
using UnityEngine;

public class DinoBehaviour : MonoBehaviour {

	public TextMesh nameDinoColor1;
	public TextMesh nameDinoColor2;


	public GameObject exclusiveBanner;
	public GameObject formBanner;

	public Renderer imageDinoToShow;
	public Renderer imagebgDino;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void SetDino(string nameDino, Texture bgDino, Texture imageDino, bool haveDino, bool exclusive){

		nameDinoColor1.text = nameDino;
		nameDinoColor2.text = nameDino;
		imageDinoToShow.material.mainTexture = imageDino;
		imagebgDino.material.mainTexture = bgDino;

		if(!haveDino){
			imageDinoToShow.enabled  = false;
		} 

		if(haveDino && exclusive){
			formBanner.SetActive(false);
		}

		if(!exclusive){
			exclusiveBanner.SetActive(false);
			formBanner.SetActive(false);
		}

	}
}
