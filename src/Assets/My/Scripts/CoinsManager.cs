/*
 * Connects billing results to the coin balance. A successful consume turns the product's reward
 * into coins, and Purchase applies any coin change to Main, to the saved progress and to the coin
 * display.
 */
using UnityEngine;
using UnityEngine.UI;


public class CoinsManager : MonoBehaviour
{
    
    private void OnEnable()
    {
        MyBilling.OnConsume += HandleConsume;
    }

    private void OnDisable() 
    {
        MyBilling.OnConsume -= HandleConsume;
    }
    private void HandleConsume (string sku, bool isSuccess)
    {
        // Buying is re-enabled on every callback, whether it failed or not.
        Main.Instance._canBuy = true;
        if (!isSuccess) {
            
            Debug.Log("Purchase Failed");
            
        }
        
        else
        {
            
            int reward = CustomUnitySingletonPersistent<MyBilling>.Instance.GetRewardForItem(sku);

            // A negative reward means the product has no coin value, and the balance is left
            // alone.
            if (reward < 0)
            {
                
                Debug.Log("Not Getting Reward");
            }
            else
            {
                
                // Purchase subtracts its argument, so passing -reward adds coins: a reward of 100
                // raises TotalCoins by 100.
                Purchase(-reward);
            }
            
        }
        
    }

    public void Purchase(int cost)
    {
        
        Main.Instance.TotalCoins -= cost;
        PersistenceManager.Instance.PlayerProgress.TotalCoins = Main.Instance.TotalCoins;
        Main.Instance.UpdateCoins();
        
        
        
        AudioAssistant.Main.Shot("ClickBuyButton");
    }

    public void PurchaseCoins(int index)
    {
        if (!Main.Instance._canBuy)
        {
            return;
        }


        
        // index selects an entry of the billing Products list and must be within its range.
        CustomUnitySingletonPersistent<MyBilling>.Instance.PurchaseAndConsume(CustomUnitySingletonPersistent<MyBilling>.Instance.Products[index].ProductId);
        Debug.Log(CustomUnitySingletonPersistent<MyBilling>.Instance.Products[index].ProductId);
        
        
        Main.Instance._canBuy = true;
    }
}
