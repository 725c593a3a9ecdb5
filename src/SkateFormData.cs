/*
 * Gathers one survey record and renders it as an SQL INSERT statement with backtick-quoted names.
 * The constructor captures the device identifier, a GPS summary when location services are
 * running, a connection-type code and the platform name. SetFormFields fills the form values, and
 * the asynchronous Graph request started by SetFacebookMeResult fills the Facebook values.
 * GetSQLData reloads the four form answers from PlayerPrefs and quotes each value with FF_STR or
 * FF_UTF, writing NULL for missing ones.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using Prime31;

public class SkateFormData
{
	
	private string m_device_id;

	private string m_internet_type;
	private string m_platform;
	/// <summary>
	/// Stays null when location services are not running, which appears as NULL in the SQL.
	/// </summary>
	private string m_gps;


	private string fr_name;
	private string fr_email;
	private string fr_age;
	private string fr_gender;
	private string fr_skate;


	private string fb_id;
	private string fb_name;
	private string fb_gender;
	private string fb_email;
	private string fb_verified;
	private string fb_hometown_name;
	private string fb_location_name;

	public string deviceId
	{
		get
		{
			return this.m_device_id;
		}
	}

	public string userName
	{
		get
		{
			return this.fr_name;
		}
	}

	public string userAge
	{
		get
		{
			return this.fr_age;
		}
	}

	public string userGender
	{
		get
		{
			return this.fr_gender;
		}
	}

	public string userSkate
	{
		get
		{
			return this.fr_skate;
		}
	}

	public SkateFormData()
	{
		
		
		m_device_id = SystemInfo.deviceUniqueIdentifier;
		
		// Reads the last fix only when the service is already running; this class never starts the
		// service.
		if (Input.location.status == LocationServiceStatus.Running)
		{
			try
			{
				
				LocationInfo data = Input.location.lastData;
				
				// The invariant culture keeps a dot as the decimal separator on any locale, e.g. a
				// latitude of 12.5 becomes 12.500000.
				m_gps = "H.ACC=" + data.horizontalAccuracy.ToString("0.0000", CultureInfo.InvariantCulture) +
						" V.ACC=" + data.verticalAccuracy.ToString("0.0000", CultureInfo.InvariantCulture) +
						" COORD=(" + data.latitude.ToString("0.000000", CultureInfo.InvariantCulture) +
						"," + data.longitude.ToString("0.000000", CultureInfo.InvariantCulture) +
						"," + data.altitude.ToString("0.000000", CultureInfo.InvariantCulture) +
						")";
			}
			catch (System.Exception e)
			{
				Debug.LogError("GPS EXCEPTION: " + e.Message);
				m_gps = "runtime.exception";
				
			}
			
		}
		
		
		// Maps reachability to a three-letter code.
		switch (Application.internetReachability)
		{
			case NetworkReachability.NotReachable:
				this.m_internet_type = "NOT";
				break;
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				this.m_internet_type = "CAR";
				break;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				this.m_internet_type = "LOC";
				break;
		}
		
		
		m_platform = Application.platform.ToString();
		
	}

	/// <summary>
	/// Values are stored as given, but GetSQLData later replaces all four with the values from
	/// PlayerPrefs.
	/// </summary>
	public void SetFormFields(string name, string sex, string age, string skate)
	{
		fr_name = name;
		fr_age = age;
		fr_skate = skate;
		fr_gender = sex;
	}

	public void SetFacebookMeResult()
	{
		// Results arrive later through GetUserDataFacebook; if GetSQLData runs before then, the
		// fb_ columns are NULL.
		Facebook.instance.graphRequest("me?fields=id,name,email,gender,verified,hometown,location", GetUserDataFacebook);
	}

	/// <summary>
	/// Same parsing as SkateForm: the error is ignored, and only non-null values are copied.
	/// </summary>
	private void GetUserDataFacebook(string error, object result)
	{
		var dict = result as System.Collections.IDictionary;
		if (dict != null)
		{
			if (dict["id"] != null)
			{
				fb_id = dict["id"].ToString();
			}
			if (dict["name"] != null)
			{
				fb_name = dict["name"].ToString();
			}
			if (dict["email"] != null)
			{
				fb_email = dict["email"].ToString();
			}
			if (dict["gender"] != null)
			{
				fb_gender = dict["gender"].ToString();
			}
			if (dict["verified"] != null)
			{
				fb_verified = dict["verified"].ToString();
			}
			if (dict["hometown"] != null)
			{
				fb_hometown_name = dict["hometown"].ToString();
			}
			if (dict["location"] != null)
			{
				fb_location_name = dict["location"].ToString();
			}
		}
	}

	public string GetSQLData()
	{

		// PlayerPrefs.GetString returns an empty string for a missing key, which FF_STR and FF_UTF
		// turn into NULL.
		fr_name = PlayerPrefs.GetString("fr_name");
		fr_gender = PlayerPrefs.GetString("fr_gender");
		fr_age = PlayerPrefs.GetString("fr_age");
		fr_skate = PlayerPrefs.GetString("fr_skate");

		// The column list and the value list must stay in the same order. The id column gets NULL,
		// and created gets the server's NOW().
		return "INSERT INTO `zalvedor`.`belsalia` (" +
		"`id`, " +
		"`m_device_id`, " +
		"`m_internet_type`, " +
		"`m_platform`, " +
		"`m_gps`," +
		"`fr_email`, " +
		"`fr_name`, " +
		"`fr_gender`, " +
		"`fr_age`, " +
		"`fr_skate`," +
		"`fb_id`, " +
		"`fb_name`, " +
		"`fb_gender`, " +
		"`fb_email`, " +
		"`fb_verified`, " +
		"`fb_hometown_name`, " +
		"`fb_location_name`, " +
		"`created`) " +
		"VALUES " +
		"(NULL, " +
		FF_STR(m_device_id) + "," +
		FF_STR(m_internet_type) + "," +
		FF_STR(m_platform) + "," +
		FF_STR(m_gps) + "," +
		FF_STR(fr_email) + "," +
		FF_UTF(fr_name) + "," +
		FF_STR(fr_gender) + "," +
		FF_STR(fr_age) + "," +
		FF_UTF(fr_skate) + "," +
		FF_STR(fb_id) + "," +
		FF_UTF(fb_name) + "," +
		FF_STR(fb_gender) + "," +
		FF_STR(fb_email) + "," +
		FF_STR(fb_verified) + "," +
		FF_STR(fb_hometown_name) + "," +
		FF_STR(fb_location_name) + ", NOW() );";
		
		
	}

	/// <summary>
	/// Round-trips the text through UTF-8 before escaping; null or empty text gives an unquoted
	/// NULL.
	/// </summary>
	private string FF_UTF(string field)
	{
		if (string.IsNullOrEmpty(field)) return "NULL";
		
		byte[] stringBytes = System.Text.Encoding.UTF8.GetBytes(field);
		string replacementString = System.Text.Encoding.UTF8.GetString(stringBytes);
		
		return "\'" + EscapeSql(replacementString) + "\'";
	}
	
	/// <summary>
	/// Null or empty gives an unquoted NULL; anything else is escaped and wrapped in single quotes.
	/// </summary>
	private string FF_STR(string field)
	{
		if (string.IsNullOrEmpty(field)) return "NULL";
		
		return "\'" + EscapeSql(field) + "\'";
	}
	
	private string FF_INT(int field)
	{
		return "\'" + field + "\'";
	}

	/// <summary>
	/// Doubles backslashes and single quotes, e.g. it's becomes it''s and a\b becomes a\\b.
	/// </summary>
	private string EscapeSql(string field)
	{
		return field.Replace("\\", "\\\\").Replace("\'", "\'\'");
	}
}
