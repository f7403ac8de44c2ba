// Stand-in for Plugin.InAppBilling (not served by any registry): a store that answers UNPAID.
// Also InAppBillingSecurity (end of file): it never decodes a key and never verifies a purchase.
// Connecting succeeds and the product list holds each asked product, but there is no purchase:
// GetPurchasesAsync answers none and PurchaseAsync always fails with an
// InAppBillingPurchaseException. The only way to hold a purchase is a test's own call to
// InAppBillingTestHooks.RecordPurchase; nothing else in the program records one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    /// <summary>The kind of product.</summary>
    public enum ItemType
    {
        InAppPurchase,
        Subscription
    }

    /// <summary>The state of a purchase.</summary>
    public enum PurchaseState
    {
        Purchased,
        Canceled,
        Refunded,
        PaymentPending,
        Unknown
    }

    /// <summary>Why a store operation failed.</summary>
    public enum PurchaseError
    {
        BillingUnavailable,
        DeveloperError,
        ItemUnavailable,
        GeneralError,
        UserCancelled,
        AppStoreUnavailable,
        PaymentNotAllowed,
        PaymentInvalid,
        InvalidProduct,
        ProductRequestFailed,
        RestoreFailed,
        ServiceUnavailable,
        AlreadyOwned,
        NotOwned
    }

    /// <summary>A product the store sells (nothing is paid by listing it).</summary>
    public class InAppBillingProduct
    {
        public string ProductId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string LocalizedPrice { get; set; }
    }

    /// <summary>A purchase the store knows of.</summary>
    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public DateTime TransactionDateUtc { get; set; }
        public PurchaseState State { get; set; }
        public string PurchaseToken { get; set; }
        public bool IsAcknowledged { get; set; }
    }

    /// <summary>A failed store operation.</summary>
    public class InAppBillingPurchaseException : Exception
    {
        public PurchaseError PurchaseError { get; }

        public InAppBillingPurchaseException(PurchaseError error)
            : this(error, $"The purchase failed: {error}.")
        {
        }

        public InAppBillingPurchaseException(PurchaseError error, string message)
            : base(message)
        {
            PurchaseError = error;
        }
    }

    /// <summary>Checks a purchase's signed data before it is accepted.</summary>
    public interface IInAppBillingVerifyPurchase
    {
        Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null);
    }

    /// <summary>The store operations the app calls.</summary>
    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(bool enablePendingPurchases = true);
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null);
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
        Task<bool> AcknowledgePurchaseAsync(string purchaseToken);
    }

    /// <summary>Gives the store.</summary>
    public static class CrossInAppBilling
    {
        static readonly IInAppBilling current = new UnpaidInAppBilling();

        public static IInAppBilling Current => current;
    }

    /// <summary>The store behind <see cref="CrossInAppBilling.Current"/>: it never takes a payment.</summary>
    sealed class UnpaidInAppBilling : IInAppBilling
    {
        public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        /// <summary>Each asked product, listed with no price paid.</summary>
        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            var products = (productIds ?? Array.Empty<string>())
                .Where(id => !string.IsNullOrEmpty(id))
                .Distinct()
                .Select(id => new InAppBillingProduct
                {
                    ProductId = id,
                    Name = id,
                    Description = itemType == ItemType.Subscription ? "Abonnement" : "Achat intégré",
                    LocalizedPrice = ""
                })
                .ToList();
            return Task.FromResult<IEnumerable<InAppBillingProduct>>(products);
        }

        /// <summary>
        /// Always fails: AlreadyOwned when a test recorded this product, else PaymentNotAllowed
        /// (there is no store to pay in). The verifier is never called, as nothing is bought.
        /// </summary>
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase = null)
        {
            var error = InAppBillingTestHooks.Owns(productId, itemType) ? PurchaseError.AlreadyOwned : PurchaseError.PaymentNotAllowed;
            return Task.FromException<InAppBillingPurchase>(new InAppBillingPurchaseException(error,
                error == PurchaseError.AlreadyOwned
                    ? $"The product {productId} is already owned."
                    : $"No payment can be made for {productId}: this store takes no payment."));
        }

        /// <summary>The purchases a test recorded (none otherwise).</summary>
        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) =>
            Task.FromResult<IEnumerable<InAppBillingPurchase>>(InAppBillingTestHooks.Purchases(itemType));

        /// <summary>True when a recorded, completed purchase has this token (it is then acknowledged).</summary>
        public Task<bool> AcknowledgePurchaseAsync(string purchaseToken) =>
            Task.FromResult(InAppBillingTestHooks.Acknowledge(purchaseToken));
    }

    /// <summary>
    /// TEST HOOK, for a test's own calls only: the program never calls it. RecordPurchase makes the
    /// store report a purchase of a product, as if it had been bought; ClearPurchases forgets them.
    /// </summary>
    public static class InAppBillingTestHooks
    {
        static readonly object sync = new object();
        static readonly List<(ItemType Type, InAppBillingPurchase Purchase)> purchases = new List<(ItemType, InAppBillingPurchase)>();

        /// <summary>TEST HOOK: records a purchase of <paramref name="productId"/> made now, and answers it.</summary>
        public static InAppBillingPurchase RecordPurchase(string productId, PurchaseState state = PurchaseState.Purchased, ItemType itemType = ItemType.Subscription)
        {
            if (string.IsNullOrEmpty(productId))
                throw new ArgumentException("A product id is required.", nameof(productId));
            var purchase = new InAppBillingPurchase
            {
                Id = "test-" + Guid.NewGuid().ToString("N"),
                ProductId = productId,
                TransactionDateUtc = DateTime.UtcNow,
                State = state,
                PurchaseToken = Guid.NewGuid().ToString("N"),
                IsAcknowledged = false
            };
            lock (sync)
                purchases.Add((itemType, purchase));
            return Copy(purchase);
        }

        /// <summary>TEST HOOK: forgets every recorded purchase.</summary>
        public static void ClearPurchases()
        {
            lock (sync)
                purchases.Clear();
        }

        internal static bool Owns(string productId, ItemType itemType)
        {
            lock (sync)
                return purchases.Any(p => p.Type == itemType && p.Purchase.ProductId == productId && p.Purchase.State == PurchaseState.Purchased);
        }

        internal static List<InAppBillingPurchase> Purchases(ItemType itemType)
        {
            lock (sync)
                return purchases.Where(p => p.Type == itemType).Select(p => Copy(p.Purchase)).ToList();
        }

        internal static bool Acknowledge(string purchaseToken)
        {
            if (string.IsNullOrEmpty(purchaseToken))
                return false;
            lock (sync)
            {
                var found = purchases.FirstOrDefault(p => p.Purchase.PurchaseToken == purchaseToken).Purchase;
                if (found == null || found.State != PurchaseState.Purchased)
                    return false;
                found.IsAcknowledged = true;
                return true;
            }
        }

        // Callers get copies, so only these hooks change what the store holds.
        static InAppBillingPurchase Copy(InAppBillingPurchase p) => new InAppBillingPurchase
        {
            Id = p.Id,
            ProductId = p.ProductId,
            TransactionDateUtc = p.TransactionDateUtc,
            State = p.State,
            PurchaseToken = p.PurchaseToken,
            IsAcknowledged = p.IsAcknowledged
        };
    }
}

namespace Plugin.InAppBilling.InAppBillingImplementation
{
    /// <summary>
    /// The store's signature checks. The app hides its billing key behind TransformString; this
    /// stand-in does NOT decode it: TransformString returns its input unchanged, and
    /// VerifyPurchase answers false (nothing is verified as paid).
    /// </summary>
    public static class InAppBillingSecurity
    {
        public static bool VerifyPurchase(string publicKey, string signedData, string signature) => false;

        public static string TransformString(string key, int i) => key;
    }
}
