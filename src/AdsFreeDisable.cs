/*
 * Deactivates its GameObject on Awake when the stored adsfree preference is 1.
 */
using UnityEngine;

public class AdsFreeDisable : MonoBehaviour {
    private void Awake() {
        // An unset key reads as 0, leaving the object active.
        if (PlayerPrefs.GetInt("adsfree") == 1) {
            gameObject.SetActive(false);
        }
    }
}
