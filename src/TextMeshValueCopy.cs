/*
 * Mirrors the target TextMesh's text into this object's TextMesh, once in Start and again every
 * frame.
 */
using UnityEngine;

public class TextMeshValueCopy : MonoBehaviour
{
    public TextMesh target;
    private TextMesh myTextMesh;
	void Start ()
    {
        myTextMesh = gameObject.GetComponent<TextMesh>();
        myTextMesh.text = target.text;
	}
	
	// Update is called once per frame
	void Update ()
    {
        myTextMesh.text = target.text;
	}
}
