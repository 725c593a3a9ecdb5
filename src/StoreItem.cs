/*
 * Sells one power-up level at a time. CanBuy compares the star total with price and the current
 * level with maxLevel. ConsumeItem deducts the price, raises the level by one and flushes
 * PlayerPrefs. GetLevel and SetLevel route item to the matching ApplicationController power-up
 * getter or setter.
 */
using UnityEngine;

// One power-up in the store: each purchase costs price coins and raises its stored level up to maxLevel.
public class StoreItem : MonoBehaviour {

	public enum Item { Magnet, DoubleCoins, Pimenta, Pterodatilo, Raio }

	public Item item;
	public int price;
	public int maxLevel;

	public bool CanBuy(){
		return ApplicationController.instance.GetTotalStars() >= price && GetLevel() < maxLevel;
	}

	/// <summary>
	/// Callers must check CanBuy first. For example, 100 stars, price 30 and level 2 of maxLevel 3
	/// leave 70 stars and level 3, after which CanBuy is false.
	/// </summary>
	public void ConsumeItem(){
		ApplicationController app = ApplicationController.instance;
		app.SetTotalStars(app.GetTotalStars() - price);
		SetLevel(GetLevel() + 1);
		PlayerPrefs.Save();
	}

	int GetLevel(){
		ApplicationController app = ApplicationController.instance;
		switch(item){
		case Item.Magnet: return app.GetMagnetPowerUp();
		case Item.DoubleCoins: return app.GetDoubleCoinsPowerUp();
		case Item.Pimenta: return app.GetPimentaPowerUp();
		case Item.Pterodatilo: return app.GetPterodatiloPowerUp();
		default: return app.GetRaioPowerUp();
		}
	}

	void SetLevel(int level){
		ApplicationController app = ApplicationController.instance;
		switch(item){
		case Item.Magnet: app.SetMagnetPowerUp(level); break;
		case Item.DoubleCoins: app.SetDoubleCoinsPowerUp(level); break;
		case Item.Pimenta: app.SetPimentaPowerUp(level); break;
		case Item.Pterodatilo: app.SetPterodatiloPowerUp(level); break;
		default: app.SetRaioPowerUp(level); break;
		}
	}
}
