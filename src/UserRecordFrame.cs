/*
 * Fills a frame showing one user's record, name and photo. SetPhoto puts a texture on the photo
 * object's renderer material, and SetMe tints the name yellow-orange (1, 0.8, 0.05).
 */
using UnityEngine;

public class UserRecordFrame : MonoBehaviour
{
    public TextMesh name;
    public GameObject photo;
    public TextMesh record;

	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {

	}

    public void SetRecord(int rec)
    {
        record.text = rec.ToString();
    }
    public void SetName(string userName)
    {
        name.text = userName;
    }

    public void SetPhoto(Texture picture)
    {
        photo.GetComponent<Renderer>().material.mainTexture = picture;
    }

    public void SetMe()
    {
        name.color = new Color(1, 0.8f, 0.05f, 1);
    }
}
