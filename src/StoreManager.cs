using UnityEngine;

public class StoreManager : MonoBehaviour
{
    /// <summary>
    /// Adds to "Cash", the balance every price in the game is paid from.
    /// </summary>
    public void addCoins(int coins)
    {
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + coins);
        print("cash is : " + PlayerPrefs.GetInt("Cash"));
    }
}
