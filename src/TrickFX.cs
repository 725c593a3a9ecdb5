using UnityEngine;

public class TrickFX : MonoBehaviour {
	
	public Sprite[] sprites;
	public SpriteRenderer spriteRender;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Sort(){
		if(spriteRender){
			// The int overload of Random.Range excludes the max, so the index stays inside the
			// array.
			spriteRender.sprite = sprites[Random.Range(0,sprites.Length)];
		}
	}
}
