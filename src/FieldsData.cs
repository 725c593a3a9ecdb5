/*
 * Carries form values into and out of FieldsController's GetFieldsData and SetFieldsData. The
 * string properties never return null: an unset value reads as an empty string. Age, month and
 * year are plain public ints that default to 0.
 */
using UnityEngine;

/*
 * Class to pass on fields the content that user filled
 * 
 */ 

public class FieldsData
{
	private string _name;
	
	public string name
	{
		get
		{
			return null != _name ? _name : string.Empty;
		}
		set
		{
			_name = value;
		}
	}

	private string _email;
	
	public string email
	{
		get
		{
			return null != _email ? _email : string.Empty;
		}
		set
		{
			_email = value;
		}
	}

	private int _age;
	private int _month;
	private int _year;

	/// <summary>
	/// These are public fields rather than properties, so int.TryParse can write to them through
	/// out.
	/// </summary>
	public int age;
	public int month;
	public int year;
	
	private string _city;

	public string city
	{
		get
		{
			return null != _city ? _city : string.Empty;
		}
		set
		{
			_city = value;
		}
	}
	
	private string _state;

	public string state
	{
		get
		{
			return null != _state ? _state : string.Empty;
		}
		set
		{
			_state = value;
		}
	}

	private string _gender;
	public string gender
	{
		get
		{
			return null != _gender ? _gender : string.Empty;
		}
		set
		{
			_gender = value;
		}
	}
}
