/*
 * Sells world access for 50 coins. BuyWorld checks TotalCoins, and if the balance is short it
 * opens the shop on page 0 and sets Main.ShopOpen. While ShopOpen is set, Update hides the
 * particle objects every frame. With enough coins it deducts the price, plays a click sound,
 * raises WorldBought, unlocks each world whose CanClickWorld entry is set, and saves progress.
 */
using UnityEngine;

public class WorldBuy : MonoBehaviour {
	public GameObject Panels,Shop;
	public GameObject[] Particles;
	int _worldPrice=50;
	public delegate void BuyWorldEvent();
	public static event BuyWorldEvent WorldBought;

	public void ActivatePanel(){
		Panels.SetActive (true);
	}

	bool CheckPrice(int cost)
	{
		// An equal balance is enough, so 50 coins buys a 50-coin world.
		return cost <= CustomUnitySingleton<Main>.Instance.TotalCoins;
	}
	void Purchase(int cost)
	{
		CustomUnitySingleton<Main>.Instance.TotalCoins -=cost;
		AudioAssistant.Main.Shot("ClickBuyButton", false);
	}
	void Update(){
		if (CustomUnitySingleton<Main>.Instance.ShopOpen) {
			TurnOffParticles ();
		}
	}

	void TurnOffParticles(){
		foreach(GameObject go in Particles){
			go.SetActive(false);	
		}
	}

	public void BuyWorld(){

		if(!CheckPrice(_worldPrice))
		{
			Shop.SetActive(true);
			Shop.GetComponentInChildren<ShopPageManager>().SetPage(0);
			Shop.GetComponentInChildren<ShopToggleGroup>().SetPage(0);
			CustomUnitySingleton<Main>.Instance.ShopOpen = true;
		}
		else{
			Purchase (_worldPrice);
			WorldBought();
			// One purchase unlocks every world from 1 to 3 whose CanClickWorld entry is true.
			if(CustomUnitySingleton<Main>.Instance.CanClickWorld[1]){
				CustomUnitySingleton<Main>.Instance.UnlockedWorld[1] = true;
			}
			if(CustomUnitySingleton<Main>.Instance.CanClickWorld[2]){
				CustomUnitySingleton<Main>.Instance.UnlockedWorld[2] = true;
			}
			if(CustomUnitySingleton<Main>.Instance.CanClickWorld[3]){
				CustomUnitySingleton<Main>.Instance.UnlockedWorld[3] = true;
			}
			// The unlock flags are copied into persisted progress before the save, so the purchase
			// outlasts a restart.
			CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.WorldsUnlocked = CustomUnitySingleton<Main>.Instance.UnlockedWorld;
			CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveProgress();
		}
	}

}
