/*
 * Keeps the active power-up HUDs in a list whose order gives their slots, hiding all of them at
 * Start.
 */
using UnityEngine;
using System.Collections.Generic;

// Stacks the running power-ups of the HUD one slot under another.
public class PowerUpHudControl : MonoBehaviour {

	public float slotHeight;
	List<PowerUpHud> actives = new List<PowerUpHud>();

	void Start () {
		foreach(PowerUpHud hud in GetComponentsInChildren<PowerUpHud>())
			hud.gameObject.SetActive(false);
	}

	public void AtivatePower(PowerUpHud hud, float seconds){
		hud.seconds = seconds;
		hud.timeLeft = seconds;
		// Reactivating a running power-up resets its timers and keeps its slot.
		if(!actives.Contains(hud))
			actives.Add(hud);
		hud.gameObject.SetActive(true);
		Arrange();
	}

	public void DeactivatePower(PowerUpHud hud){
		actives.Remove(hud);
		hud.gameObject.SetActive(false);
		Arrange();
	}

	void Arrange(){
		for(int i = 0; i < actives.Count; i++)
			actives[i].transform.localPosition = new Vector3(0, -i * slotHeight, 0);
	}
}
