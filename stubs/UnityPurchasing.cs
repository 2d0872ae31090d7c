// Stand-in for Unity IAP (UnityEngine.Purchasing) and the app store behind it. The store answers unpaid:
// only a test's own StandInStore.MarkPaid lets one purchase of a product through.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.Purchasing.Extension;
using UnityEngine.UI;

namespace UnityEngine.Purchasing.Extension
{
	public static class StandInStore
	{
		static readonly HashSet<string> paid = new HashSet<string>();
		public static void MarkPaid(string productId) => paid.Add(productId);
		internal static bool Purchase(string productId) => paid.Remove(productId);
	}
}

namespace UnityEngine.Purchasing
{
	/// <summary>A buy button: its click asks the store for productId and runs onPurchaseComplete once paid.</summary>
	public class IAPButton : MonoBehaviour
	{
		public string productId;
		public UnityEvent onPurchaseComplete = new UnityEvent();

		void Awake() => GetComponent<Button>().onClick.AddListener(PurchaseProduct);

		void PurchaseProduct()
		{
			if (StandInStore.Purchase(productId)) onPurchaseComplete.Invoke();
			else Debug.Log("IAP: " + productId + " not purchased: the store answered unpaid");
		}
	}
}
