using UnityEngine;

public class Coin : MonoBehaviour
{
    //the coin leaves its tile once collected
    public void CoinCollect()
    {
        gameObject.SetActive(false);
    }
}
