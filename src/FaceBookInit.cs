using UnityEngine;
/// <summary>
/// Inicanializado Facebook en los scenarios que no para asi no tener
/// una inicanializacion permanente durante la aplicacion
/// </summary>
public class FaceBookInit : MonoBehaviour {

    /// <summary>
    /// We declare SDK Autoload Off on FB network build Settings
    /// </summary>
    void Awake()
    {
        Debug.Log("Facebook INIT");
        // This runs in Awake, so the SDK is started before other scripts' Start calls.
        Prime31.FacebookAndroid.init(false);
    }
}
