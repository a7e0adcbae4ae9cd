// Stands in for the phone platform's sign-in and payment wrapper (PandoraManager) and its gate
// check data (CyronexGateData). Sign-in always succeeds with the device id; a purchase answers
// unpaid (onPurchaseFail) unless a test's own code sets `paid`. The store, CPA and companion-app
// calls only log.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CyronexGateData
{
	public Dictionary<string, string> game_domain = new Dictionary<string, string>();
}

public class PandoraManager
{
	private static PandoraManager _instance;
	public static PandoraManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PandoraManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Fired with the purchase's product id when a purchase is not paid.
	/// </summary>
	public event Action<string> onPurchaseFail;

	/// <summary>
	/// Whether the companion app is installed: never, here.
	/// </summary>
	public bool installedCyronex;

	/// <summary>
	/// Whether purchases are paid. False unless a test's own code sets it; nothing else may.
	/// </summary>
	public bool paid;

	public string userId;
	private int _orderCount;

	/// <summary>
	/// Signs in and answers (userId, platform token) at once.
	/// </summary>
	public void login(Action<string, string> onLogin)
	{
		userId = SystemInfo.deviceUniqueIdentifier;
		onLogin(userId, "token-" + userId);
	}

	public void logout()
	{
		userId = null;
	}

	public void unregister()
	{
		userId = null;
	}

	/// <summary>
	/// Buys a product. Paid: onPaid(signedData, signature) with the product id and an order number
	/// in signedData. Unpaid: onPurchaseFail(productId).
	/// </summary>
	public void purchase(string productId, Action<string, string> onPaid)
	{
		if (!paid)
		{
			Debug.Log("PandoraManager: purchase of " + productId + " not paid");
			if (onPurchaseFail != null)
			{
				onPurchaseFail(productId);
			}
			return;
		}
		_orderCount++;
		onPaid(productId + ":" + _orderCount, "signed");
	}

	public void resotreIAP()
	{
	}

	public void startCPA(string cpaId)
	{
		Debug.Log("PandoraManager: startCPA " + cpaId);
	}

	public void checkCyronex()
	{
	}

	public void goCyronex(string url, string param, string message)
	{
		Debug.Log("PandoraManager: goCyronex");
	}

	public void goMarket()
	{
		Debug.Log("PandoraManager: goMarket");
	}

	public void goReview()
	{
		Debug.Log("PandoraManager: goReview");
	}
}
