using UnityEngine;

// Hands the survey's SQL to FacebookController, which posts it to the studio server when back in the menu.
public class FormController : MonoBehaviour {

	public void PostSql(string sql){
		PlayerPrefs.SetString("form_enc_sql_to_send", sql);
		PlayerPrefs.SetInt("form_begin_assync_send", 1);
		PlayerPrefs.Save();
		(FindObjectOfType(typeof(FacebookController)) as FacebookController).EnableAssyncSendForm();
	}
}
