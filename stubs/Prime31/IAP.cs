// Stand-in for the Prime31 in-app purchase plugin (Prime31.IAP, IAPProduct, Utils): a store that
// takes no payment. Every purchase answers (false, error) and a restore finds nothing, unless a
// test itself marked the product as bought with IAP.MarkBoughtForTest. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
    public class IAPProduct
    {
        public string productId;
        public string title;
        public string price;
        public string description;
    }

    public static class IAP
    {
        private static readonly HashSet<string> bought = new HashSet<string>();
        private static string publicKey;

        /// <summary>For tests only: the store will answer that productId was paid for.</summary>
        internal static void MarkBoughtForTest(string productId)
        {
            bought.Add(productId);
        }

        /// <summary>For tests only: a new store account, with nothing bought.</summary>
        internal static void ClearForTest()
        {
            bought.Clear();
        }

        public static void init(string androidPublicKey)
        {
            publicKey = androidPublicKey;
            Debug.Log("IAP: store initialized" + (string.IsNullOrEmpty(publicKey) ? " without a key" : ""));
        }

        /// <summary>Answers with one product for each SKU asked; the store knows no prices.</summary>
        public static void requestProductData(string[] productIdentifiers, Action<List<IAPProduct>> completionHandler)
        {
            var products = productIdentifiers.Select(sku => new IAPProduct
            {
                productId = sku, title = sku, price = string.Empty, description = string.Empty
            }).ToList();
            completionHandler(products);
        }

        public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            // A consumable is used up by its purchase.
            bool paid = bought.Remove(productId);
            completionHandler(paid, paid ? null : Refusal(productId));
        }

        public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            bool paid = bought.Contains(productId);
            completionHandler(paid, paid ? null : Refusal(productId));
        }

        /// <summary>Calls the handler once for each product owned.</summary>
        public static void restoreCompletedTransactions(Action<string> completionHandler)
        {
            foreach (string productId in bought.ToList()) completionHandler(productId);
        }

        private static string Refusal(string productId)
        {
            return "Purchase of " + productId + " failed: no payment was made";
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(JsonSerializer.Serialize(obj, new JsonSerializerOptions { IncludeFields = true, WriteIndented = true }));
        }
    }
}
