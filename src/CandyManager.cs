/*
 * Wraps the Unibill store to sell candy packs and an ad-removal item, and keeps the player's candy
 * balance in step with Unibill's "Candy" currency. Only one instance stays alive. While enabled it
 * listens to Unibill's callbacks and passes the results on through static events that other code
 * subscribes to. Purchases start in BuyCandyAmount, BuyRemoveAds or SelectItemBuy, and completions
 * arrive in OnPurchased, which copies the Unibill balance into UserManager.PlayerInfo and saves.
 * Free credits and successful spends copy the balance and notify listeners the same way.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Analytics.Experimental;
using UnityEngine.Events;

public class CandyManager: MonoBehaviour
{
	private PurchasableItem[] items;
	private int selectedItemIndex;
	/// <summary>
	/// Set by BuyCandyAmount while a store request is open and cleared by every Unibill callback.
	/// Only BuyCandyAmount checks it, so BuyRemoveAds and SelectItemBuy can start a purchase at any
	/// time.
	/// </summary>
	private bool m_isRequestInProgress;
	private bool _debugGui = false;
	public delegate void General();
	public static event General OnPurchaseRequest;
	public static event General OnPurchaseRequestFail;
	public static event General OnPurchaseRequestSuccess;
	public static event General OnPurchaseDeferred;
	public static event General OnTooPoor;
	public static event General OnRemoveAdsPurchase;
	/// <summary>
	/// Receives the new candy total after candy purchases, free credits and successful spends.
	/// </summary>
	public static UnityAction <int> OnCandyBalanceChanged;
	
	public static CandyManager Instance { get; private set; }

	void Awake()
	{
		// A second copy destroys its own GameObject, so Instance keeps pointing at the first one.
		if (Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
	}

	void OnEnable()
	{
		// Each subscription has a matching removal in OnDisable, so a disabled or destroyed
		// manager gets no store callbacks.
		Unibiller.onBillerReady += OnBillerReady;
		Unibiller.onTransactionsRestored += OnTransactionsRestored;
		Unibiller.onPurchaseDeferred += OnDeferred;
		Unibiller.onPurchaseFailed += OnFailed;
		Unibiller.onPurchaseCompleteEvent += OnPurchased;
		Unibiller.onPurchaseRefunded += OnRefunded;
	}

	void OnDisable()
	{
		Unibiller.onBillerReady -= OnBillerReady;
		Unibiller.onTransactionsRestored -= OnTransactionsRestored;
		Unibiller.onPurchaseDeferred -= OnDeferred;
		Unibiller.onPurchaseFailed -= OnFailed;
		Unibiller.onPurchaseCompleteEvent -= OnPurchased;
		Unibiller.onPurchaseRefunded -= OnRefunded;
	}

	void Start()
	{
		// Without the inventory resource, Unibill is never initialised, items is never filled and
		// the object switches itself off.
		if (Resources.Load("unibillInventory.json") == null)
		{
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
		}
		else
		{
			Unibiller.Initialise();
			SpecificInit();
		}
	}

	void OnBillerReady(UnibillState state)
	{
		//set a flag here for indicating that your IAP services are ready to be called again.
		m_isRequestInProgress = false;
	}

	void OnTransactionsRestored(bool success)
	{
		//set a flag here to indicate that the asynchronous restore process is complete.
		m_isRequestInProgress = false;
	}

	void OnPurchased(Unibill.PurchaseEvent e)
	{
		if (OnPurchaseRequestSuccess != null)
		{
			OnPurchaseRequestSuccess();
		}
		UnityAnalyticsCustomEvents.Purchase(e.PurchasedItem.Id,
			e.PurchasedItem.localizedPrice, e.PurchasedItem.isoCurrencySymbol, e.Receipt, null);
		// The balance is read back from Unibill rather than computed here, so PlayerInfo.Candy
		// matches the store's own currency.
		UserManager.PlayerInfo.Candy = (int) Unibiller.GetCurrencyBalance("Candy");
		UserManager.SaveGameInfo();
		m_isRequestInProgress = false;

		// A purchase whose id matches the ad-removal item raises OnRemoveAdsPurchase. Any other
		// purchase, or that one with no listener, is treated as candy: balance listeners are told
		// and the buy sound plays.
		if (e.PurchasedItem.Id == GetRemoveAdsItem().Id && OnRemoveAdsPurchase != null)
		{
			OnRemoveAdsPurchase();
		}
		else
		{
			if (OnCandyBalanceChanged != null)
			{
				OnCandyBalanceChanged(UserManager.PlayerInfo.Candy);
			}
			AudioManager.Instance.PlayButtonSFX(ButtonSFX.BUY_CANDY);
		}
	}

	public void CancelPurchase()
	{
	}

	void OnRefunded(PurchasableItem item)
	{
		Debug.Log("Purchase refunded: " + item.Id);
		m_isRequestInProgress = false;
	}

	void OnDeferred(PurchasableItem item)
	{
		Debug.Log("Purchase deferred: " + item.Id);
		if (OnPurchaseDeferred != null)
		{
			OnPurchaseDeferred();
		}
		
		m_isRequestInProgress = false;
	}

	void OnFailed(Unibill.PurchaseFailedEvent e)
	{
		var pi = e.PurchasedItem;
		Debug.Log("Purchase failed: " + pi.Id + ". Reason: " + e.Reason);
		Debug.Log("Message: " + e.Message);
		UnityAnalyticsCustomEvents.PurchaseFailed(pi.Id, e.Reason);
		PopupCanvasManager.Instance.ShowCGenericError(e.Reason.ToString());
		if (OnPurchaseRequestFail != null)
		{
			OnPurchaseRequestFail();
		}
		m_isRequestInProgress = false;
	}

	void SpecificInit()
	{
		items = Unibiller.AllPurchasableItems;
	}

	public void BuyRemoveAds()
	{
		PurchasableItem removeAdPurchase = GetRemoveAdsItem();
	   

		if (OnPurchaseRequest != null)
		{
			OnPurchaseRequest();
		}
		// If the store already records the non-consumable as bought, success is reported directly
		// and no new purchase starts. OnPurchaseRequest has already fired in both cases.
		if (Unibiller.GetPurchaseCount(removeAdPurchase) > 0)
		{
			if (OnRemoveAdsPurchase != null)
			{
				OnRemoveAdsPurchase();
			}
			if (OnPurchaseRequestSuccess != null)
			{
				OnPurchaseRequestSuccess();
			}
		}
		else
		{
			UnityAnalyticsCustomEvents.PurchaseAttempt(StoreType.Premium,
				removeAdPurchase.Id,
				removeAdPurchase.name);
			Unibiller.initiatePurchase(removeAdPurchase);
		}
	}

	public void BuyCandyAmount(int amount)
	{
		Debug.Log("BuyCandyAmount " + amount);
		// A call made while another request is open does nothing and raises no event.
		if (!m_isRequestInProgress)
		{
			Debug.Log("!inProgress");
			m_isRequestInProgress = true;
			foreach (PurchasableItem purchasableItemse in items)
			{
				// Items are matched by display name, so an amount of 100 looks for "100 Candies".
				// The first match wins.
				if (purchasableItemse.name.Equals(amount + " Candies"))
				{
					Debug.Log("Found item " + amount + " Candies");
					if (OnPurchaseRequest != null)
					{
						OnPurchaseRequest();
					}
					Debug.Log("Initiate purchase");

					try
					{
						UnityAnalyticsCustomEvents.PurchaseAttempt(StoreType.Premium,
							purchasableItemse.Id,
							purchasableItemse.name);
						Unibiller.initiatePurchase(purchasableItemse);
					}
					catch (Exception e)
					{
						// A throwing store call only clears the flag. No failure event is raised,
						// and the method still logs and returns as after a started purchase.
						Debug.LogError("Unibiller exception: " + e.Message);
						m_isRequestInProgress = false;
					}				   
					Debug.Log("Initiated purchase");
					return;
				}
			}
			// Reached only when no item name matched: the flag is released and
			// OnPurchaseRequestFail fires.
			Debug.Log("Not found item " + amount + " Candies");
			m_isRequestInProgress = false;
			
			Debug.Log("Fail");
			if (OnPurchaseRequestFail != null)
			{
				OnPurchaseRequestFail();
			}
		}
	}

	public void AddCandyFree(int amount, bool inForceSave = false)
	{
		// Saving is left to the caller through inForceSave, unlike spending, which always saves.
		Unibiller.CreditBalance("Candy", amount);
		UserManager.PlayerInfo.Candy = (int) Unibiller.GetCurrencyBalance("Candy");

		if (inForceSave)
		{
			UserManager.SaveGameInfo();
		}

		if (OnCandyBalanceChanged != null)
		{
			OnCandyBalanceChanged(UserManager.PlayerInfo.Candy);
		}
	}

	public void SelectItemBuy(int index)
	{
		// An index below items.Length buys that item. A larger value is passed to Unibill as an
		// item id string: with five items, index 7 starts a purchase for id "7".
		if (index < items.Length)
		{
			selectedItemIndex = index;
			UnityAnalyticsCustomEvents.PurchaseAttempt(StoreType.Premium,
				items[selectedItemIndex].Id,
				items[selectedItemIndex].name);
			Unibiller.initiatePurchase(items[selectedItemIndex]);
		}
		else
		{
			selectedItemIndex = index;
			UnityAnalyticsCustomEvents.PurchaseAttempt(StoreType.Premium,
				index.ToString(),
				index.ToString());
			Unibiller.initiatePurchase(index + "");
		}
	}

	public void SelectItemBuy(string indexStr)
	{
		// int.Parse throws on text that is not a whole number.
		int index = int.Parse(indexStr);
		SelectItemBuy(index);
	}

	public void SpendCandyAmount(int amount)
	{
		// The success flag is discarded, but listeners still learn of a shortfall through
		// OnTooPoor.
		SpendCandyAmountCheck(amount);
	}

	public bool SpendCandyAmountCheck(int amount)
	{
		// Unibill decides whether the balance is enough. On false, nothing is saved and only
		// OnTooPoor fires.
		bool success = Unibiller.DebitBalance("Candy", amount);

		if (success)
		{																	   
			UserManager.PlayerInfo.Candy = (int) Unibiller.GetCurrencyBalance("Candy");
			UserManager.SaveGameInfo();
			if (OnCandyBalanceChanged != null)
			{
				OnCandyBalanceChanged(UserManager.PlayerInfo.Candy);
			}
		}
		else
		{
			if (OnTooPoor != null)
			{
				OnTooPoor();
			}
		}
		return success;
	}

	/// <summary>
	/// Returns the first non-consumable named "Remove Ads", or null when the inventory has none.
	/// </summary>
	public PurchasableItem GetRemoveAdsItem()
	{
		for (int i = 0; i < Unibiller.AllNonConsumablePurchasableItems.Length; i++)
		{
			var nonConsumable = Unibiller.AllNonConsumablePurchasableItems[i];
			if (nonConsumable.name.Equals("Remove Ads"))
			{
				return nonConsumable;
			}
		}
		return null;
	}
}
