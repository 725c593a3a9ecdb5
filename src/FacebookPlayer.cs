/*
 * Holds one ranking entry: a player's id, name, score and photo, set by the constructor and each
 * changeable through its property.
 */
using UnityEngine;

public class FacebookPlayer
{

	/// <summary>
	/// Arguments are stored as given, and none is checked for null.
	/// </summary>
	public FacebookPlayer(string id, string name, int score, Texture2D photo)
	{
		this._name = name;
		this._photo = photo;
		this._score = score;
		this._id = id;
	}

	
	string _id;
	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			_id = value;
		}
	}

	string _name;
	public string name
	{
		get
		{
			return _name;
		}
		set
		{
		 _name = value;
		}
	}
	
	int _score;
	public int score
	{
		get
		{
			return _score;
		}
		set
		{
			_score = value;
		}
	}
	Texture2D _photo;
	public Texture2D photo
	{
		get
		{
		 return _photo;

		}
		set
		{
	 	_photo = value;
		}
	}

}
