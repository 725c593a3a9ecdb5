using UnityEngine;

// The store's two lists, the items and the free coins, sharing one swipe list; the free-coins button swaps them.
public class StoreSectionsController : MonoBehaviour {

	public GameObject itensSection;
	public GameObject freeCoins;
	public SwipeScriptItens swipe;

	public void ShowFreeCoins(){
		freeCoins.SetActive(!freeCoins.activeSelf);
		itensSection.SetActive(!freeCoins.activeSelf);
		swipe.SetOffset(freeCoins.activeSelf ? swipe.offsetFreeCoins : swipe.offsetItens);
	}
}
