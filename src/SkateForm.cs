/*
 * Backs a survey form built from UI controls. The controls call setters that copy the name, age,
 * sex and skate answers into strings, and CheckForm enables send only when all four are non-empty.
 * At Start it requests the user's profile fields from the Facebook Graph API and asks
 * FacebookController for form data. SendForm opens the device mail composer with a subject holding
 * the device identifier and a body listing form and Facebook values. It then marks the form signed
 * and has FacebookController post it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Prime31;

public class SkateForm : MonoBehaviour
{

	public Text fieldNome;
	public Text fieldIdade;

	public UnityEngine.UI.Button send;

	void Start()
	{
		// The request is asynchronous, so the fb_ fields stay null until GetUserDataFacebook runs;
		// a body built before then shows them as empty text.
		Facebook.instance.graphRequest("me?fields=id,name,email,gender,verified,hometown,location", GetUserDataFacebook);
		(FindObjectOfType(typeof(FacebookController)) as FacebookController).GetFacebookDataToForm();
	}

	private string fb_id;
	private string fb_name;
	private string fb_gender;
	private string fb_email;
	private string fb_verified;
	private string fb_hometown_name;
	private string fb_location_name;

	/// <summary>
	/// The error argument is ignored, and nothing changes when result is not a dictionary. A key
	/// that is missing or null leaves its field unchanged. Hometown and location are stored as the
	/// ToString of the whole value.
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

	private string sexo = "";
	private string idade = "";
	private string nome = "";
	private string andaDeSkate = "";

	/// <summary>
	/// The UI calls this with the chosen answer; an empty string counts as unanswered in CheckForm.
	/// </summary>
	public void SetSexo(string sexo)
	{
		this.sexo = sexo;
	}
	public void SetIdade()
	{
		// Reads the Text control when called, so it must run after editing for CheckForm to see
		// the value.
		this.idade = fieldIdade.text;
	}
	public void SetNome()
	{
		this.nome = fieldNome.text;
	}

	public void SetSkate(string andaSkate)
	{
		this.andaDeSkate = andaSkate;
	}

	public void CheckForm()
	{
		// All four answers must be non-empty; e.g. a name and an age with no sex chosen leave send
		// disabled.
		if ((sexo.Length > 0) && (nome.Length > 0) && (andaDeSkate.Length > 0) && (idade.Length > 0))
		{
			send.interactable = true;
		}
		else
		{
			send.interactable = false;
		}
	}


	public void SendForm()
	{
		Debug.Log("SendForm()");
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Formulário não enviado", "Verifique sua conexão com a internet.", "Ok");
		}

		if (EtceteraBindingZalvedor.isEmailAvailable())
		{
			EtceteraBindingZalvedor.showMailComposer("survey@forms.example", GetSubject(), GetBody(), false);
			// The form is marked signed as soon as the composer is shown, without waiting for the
			// mail to be sent; FormButton then removes itself.
			ApplicationController.instance.SignForm();
			(FindObjectOfType(typeof(FacebookController)) as FacebookController).PostForm();
			Debug.Log("Email Form Sended!");
		}
		else
		{
			EtceteraBindingZalvedor.showAlertWithTitleMessageAndButton("Email requerido", "Para enviar o formulário,\n um email configurado no sistema\n deve ser estar disponível.", "Voltar");
		}
	}

	void OnApplicationPause(bool isPaused)
	{
		Debug.Log("PAUSED " + isPaused);
	}

	string GetDeviceUniqueNumber()
	{
		string deviceUniqueNumber = "not.found";

		deviceUniqueNumber = SystemInfo.deviceUniqueIdentifier;
		return deviceUniqueNumber;

	}

	string GetSubject()
	{
		return "BelsaLia: Pesquisa. " + "id=" + GetDeviceUniqueNumber();
	}
	string GetBody()
	{
		// The four answers are saved under fr_ keys, where SkateFormData.GetSQLData reads them
		// back.
		PlayerPrefs.SetString("fr_name", nome);
		PlayerPrefs.SetString("fr_gender", sexo);
		PlayerPrefs.SetString("fr_age", idade);
		PlayerPrefs.SetString("fr_skate", andaDeSkate);

		string BodyEmail = "Pesquisa BelsaLia \n Dados de Formulario \n";
		BodyEmail += "Nome:  " + nome + "\n";
		BodyEmail += "Sexo:  " + sexo + "\n";
		BodyEmail += "Idade:  " + idade + "\n";
		BodyEmail += "Anda de Skate:  " + andaDeSkate + "\n\n Dados de Facebook \n";
		// A null Facebook value is appended as empty text.
		BodyEmail += "Nome:  " + fb_name + "\n";
		BodyEmail += "Genero:  " + fb_gender + "\n";
		BodyEmail += "Cidade:  " + fb_hometown_name + "\n";
		BodyEmail += "ID:  " + fb_id + "\n";
		BodyEmail += "Localizaçao:  " + fb_location_name + "\n";
		BodyEmail += "Email:  " + fb_email + "\n";
		BodyEmail += "Verificado:  " + fb_verified;
		Debug.Log("Email Body = " + BodyEmail);
		return BodyEmail;
	}
}
