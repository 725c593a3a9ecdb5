// Builder of Store: the list scrolled by drag (SwipeScriptItens) holding the power-ups bought with coins (StoreItem,
// each with its Buy button) and the free-coins panel (ItemFreeCoinBehaviour through FreeCoinsController), which
// GetCoins opens (StoreSectionsController); Back and Escape to the menu.
using TouchScript.Gestures;
using UnityEngine;

public static partial class Scenes
{
	[Scene("Store")]
	static void Store()
	{
		FacebookCheckObj();
		SwipeScriptItens swipe = SwipeList("StoreList", null, "Itens", 2);
		// The list rises by 2 a row and shows 3 rows: 5 items travel 4, 7 free-coin items 8.
		swipe.offsetItens = -4;
		swipe.offsetFreeCoins = -8;
		StoreSectionsController sections = Obj("Sections").AddComponent<StoreSectionsController>();
		sections.swipe = swipe;
		sections.itensSection = Obj("Items", swipe.itens);
		// The power-up levels (5: GameScene's powerUpTimeSteps) and the boosts a run spends (raio).
		string[] names = { "Magnet", "DoubleCoins", "Pimenta", "Pterodatilo", "Raio" };
		int[] prices = { 100, 150, 150, 200, 50 };
		for (int i = 0; i < names.Length; i++)
		{
			StoreItem item = Obj(names[i], new Vector3(0, -2 * i, 0), sections.itensSection).AddComponent<StoreItem>();
			item.item = (StoreItem.Item)System.Enum.Parse(typeof(StoreItem.Item), names[i]);
			item.price = prices[i];
			item.maxLevel = item.item == StoreItem.Item.Raio ? 99 : 5;
			Label(names[i] + "Price", item.gameObject, prices[i].ToString());
			NavigateCharButton buy = MenuTap<NavigateCharButton>("Buy" + names[i], item.gameObject);
			buy.gameObject.AddComponent<BoxCollider>();
			buy.logo = Obj("Buy" + names[i] + "Logo", buy.gameObject);
			buy.logo.AddComponent<MeshRenderer>();
			buy.buttonUp = new Texture("BuyUp");
			buy.buttonDown = new Texture("BuyDown");
		}

		FreeCoinsController free = Obj("FreeCoinsController").AddComponent<FreeCoinsController>();
		free.valueLikeFacebook = 50;
		free.valuePostFaceBook = 75;
		free.valueFollowTwitter = 50;
		free.valueWatchMovie = 20;
		free.valueAddFriend = 100;
		free.form = SkateFormObj(null);
		sections.freeCoins = Obj("FreeCoins", swipe.itens);
		string[] kinds = { "Like", "Post", "Twitter", "Video", "VideoFree", "Invite", "Form" };
		for (int i = 0; i < kinds.Length; i++)
		{
			ItemFreeCoinBehaviour f = Obj(kinds[i], new Vector3(0, -2 * i, 0), sections.freeCoins).AddComponent<ItemFreeCoinBehaviour>();
			f.gameObject.AddComponent<TapGesture>();
			f.typeItem = (typeFreeCoin)i;
			f.priceObject = Obj(kinds[i] + "Price", f.gameObject);
			// Refresh writes the coins of each but the free video and the form.
			if (f.typeItem != typeFreeCoin.ViewVideoFree && f.typeItem != typeFreeCoin.Formulary)
			{
				Label(kinds[i] + "Coins", f.priceObject);
			}
			f.checkObject = Label(kinds[i] + "Done", f.gameObject, "OK").gameObject;
			f.iconFreeCoin = Obj(kinds[i] + "Icon", f.gameObject).AddComponent<MeshRenderer>();
			f.buttonRenderer = f.gameObject.AddComponent<MeshRenderer>();
			f.buttonUp = new Texture("FreeUp");
			f.buttonDown = new Texture("FreeDown");
		}
		sections.freeCoins.SetActive(false);
		GetCoinsButton get = MenuTap<GetCoinsButton>("GetCoins");
		get.controller = sections;
		get.logo = Obj("GetCoinsLogo", get.gameObject);
		get.logo.AddComponent<MeshRenderer>();
		get.buttonUp = new Texture("GetCoinsUp");
		get.buttonDown = new Texture("GetCoinsDown");
		MenuTap<LoadSceneButton>("Back").loadSceneName = "MainMenu";
		Obj("Escape").AddComponent<GoBackOnEscape>();
	}
}
