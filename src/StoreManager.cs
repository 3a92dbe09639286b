/*
 * Scene singleton that forwards store button actions to CandyManager.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour 
{
	#region Singleton
		
	public static StoreManager Instance {
		get;
		private set;
	}

	private void Awake ()
	{
		if (Instance != null) {
			// Destroys only the duplicate component, not its GameObject.
			Destroy (this);
			return;
		}
		
		Instance = this;
	}
	#endregion

    #region API
    public void BuyCandyAmount( int amount)
    {
        CandyManager.Instance.BuyCandyAmount(amount);
    }

    public void BuyRemoveAds()
    {
        CandyManager.Instance.BuyRemoveAds();
    }

    public void SelectItemBuy(int index)
    {
        CandyManager.Instance.SelectItemBuy( index );
    }
    
    public void SelectItemBuy(string indexStr)
    {
		// int.Parse throws FormatException when the string is not an integer.
		int index = int.Parse ( indexStr );
        SelectItemBuy( index );
    }
    #endregion
}
