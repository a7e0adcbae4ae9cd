// Stands in for the TalkingData game-analytics SDK: every call does nothing; GetDeviceId gives the
// engine's device id.
using UnityEngine;

public enum AccountType { ANONYMOUS = 0, REGISTERED = 1, SINA_WEIBO = 2, QQ = 3, QQ_WEIBO = 4, ND91 = 5, TYPE1 = 11 }

public static class TalkingDataGA
{
	public static void OnStart(string appID, string channelId) { }
	public static void OnEnd() { }
	public static string GetDeviceId() { return SystemInfo.deviceUniqueIdentifier; }
}

public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId) { return new TDGAAccount(); }
	public void SetAccountType(AccountType type) { }
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) { }
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType) { }
	public static void OnChargeSuccess(string orderId) { }
}
