/*
 * Builds the dino gallery at start. It first spreads the left and right HUDs by the screen's extra
 * width. It then creates one DinoBehaviour card per dinos entry and adds each card to the scene's
 * SliderDinoBehaviour. currentId counts the entries, so the ownership index passed to HaveDino
 * matches the array position.
 */
using UnityEngine;

public class DinotecaController : MonoBehaviour {

	[System.Serializable]
	public class DinoInfo{
		public Texture imageDino;
		public Texture bgDino;
		public string nameDino;
		public bool exclusive;
	}

	public DinoInfo[] dinos;
	public DinoBehaviour dinoPrefab;

	private int currentId;
	private SliderDinoBehaviour slider;

	private float worstAspect;
	private float aspect;

	public GameObject leftHud;
	public GameObject rightHud;


	// Use this for initialization
	void Start () {
		worstAspect = 0.5625f;
		aspect = (float)UnityEngine.Screen.width/(float)UnityEngine.Screen.height;
		
		// The offset grows with width above a 9:16 baseline. At 16:9 the aspect is about 1.778, so
		// x = ±(1.778 - 0.5625) * 29.6 ≈ ±36.0; at 9:16 it is 0.
		leftHud.transform.localPosition = new Vector3(-(aspect - worstAspect)*29.6f, 0f, 0f);
		rightHud.transform.localPosition = new Vector3((aspect - worstAspect)*29.6f, 0f, 0f);


		slider =  FindObjectOfType(typeof(SliderDinoBehaviour)) as SliderDinoBehaviour;


		foreach(DinoInfo dinoInfo in dinos){
			GameObject dinoObject = Instantiate(dinoPrefab.gameObject) as GameObject;
			if(ApplicationController.instance.HaveDino(currentId)){
				dinoObject.GetComponent<DinoBehaviour>().SetDino(dinoInfo.nameDino,dinoInfo.bgDino,dinoInfo.imageDino,true,dinoInfo.exclusive);
			} else {
				dinoObject.GetComponent<DinoBehaviour>().SetDino(dinoInfo.nameDino,dinoInfo.bgDino,dinoInfo.imageDino,false,dinoInfo.exclusive);
			}
			currentId++;
			slider.AddObjectSlider(dinoObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
