// Stand-in for the headset store SDK (Oculus.Platform), only what src/Oculus/Platform lacks.
// The store is a billing service, so it answers unpaid: checkout fails, nothing is owned and a
// consume fails, unless a test's own call (IAPStandIn.MarkPaid) marks a SKU as paid.
// Leaderboard requests get ids and no server answer.
using System;
using System.Collections.Generic;
using Oculus.Platform.Models;

namespace Oculus.Platform
{
    public enum LeaderboardFilterType { None, Friends }
    public enum LeaderboardStartAt { Top, CenteredOnViewer }

    public class Error
    {
        public string Message;
    }

    public class Message
    {
        public delegate void Callback(Message message);
        public ulong RequestID;
        public bool IsError { get { return error != null; } }
        internal Error error;
        public Error GetError() { return error; }
    }

    public class Message<T> : Message
    {
        public new delegate void Callback(Message<T> message);
        public T Data;
    }

    public class Request
    {
        static readonly List<KeyValuePair<Request, Action>> completed = new List<KeyValuePair<Request, Action>>();
        internal Message result;
        protected Action deliver;
        public ulong RequestID { get; private set; }

        public Request(ulong requestID) { RequestID = requestID; }

        public Request OnComplete(Message.Callback callback)
        {
            deliver = () => callback(result);
            return this;
        }

        /// <summary>The store stand-in finishes a request; the answer waits for RunCallbacks.</summary>
        internal void Complete(Message message)
        {
            message.RequestID = RequestID;
            result = message;
            completed.Add(new KeyValuePair<Request, Action>(this, () => deliver?.Invoke()));
        }

        /// <summary>Delivers the answers of completed requests to their OnComplete handlers.</summary>
        public static void RunCallbacks()
        {
            var due = completed.ToArray();
            completed.Clear();
            foreach (var pair in due) pair.Value();
        }

        internal static void Reset() { completed.Clear(); }
    }

    public class Request<T> : Request
    {
        public Request(ulong requestID) : base(requestID) { }

        public Request<T> OnComplete(Message<T>.Callback callback)
        {
            deliver = () => callback((Message<T>)result);
            return this;
        }
    }

    public static class Core
    {
        static bool initialized;
        public static bool IsInitialized() { return initialized; }
        /// <summary>
        /// The appId is ignored and only a flag is set, whereas the real Core.Initialize starts the
        /// native platform for the app.
        /// </summary>
        public static void Initialize(string appId = null) { initialized = true; }
        internal static void Reset() { initialized = false; }
    }

    public static class IAP
    {
        public static Request<Purchase> LaunchCheckoutFlow(string sku)
        {
            var request = new Request<Purchase>(CAPI.NextId());
            // The answer comes at once from IAPStandIn and waits in the queue for RunCallbacks,
            // with no checkout window shown as the real store would show one.
            if (IAPStandIn.Checkout(sku)) request.Complete(new Message<Purchase> { Data = new Purchase { Sku = sku } });
            else request.Complete(new Message<Purchase> { error = new Error { Message = "Checkout failed: the payment was not completed" } });
            return request;
        }

        public static Request<PurchaseList> GetViewerPurchases()
        {
            var request = new Request<PurchaseList>(CAPI.NextId());
            var list = new PurchaseList();
            foreach (var sku in IAPStandIn.Owned()) list.Add(new Purchase { Sku = sku });
            request.Complete(new Message<PurchaseList> { Data = list });
            return request;
        }

        public static Request ConsumePurchase(string sku)
        {
            var request = new Request(CAPI.NextId());
            if (IAPStandIn.Consume(sku)) request.Complete(new Message());
            else request.Complete(new Message { error = new Error { Message = "Consume failed: the item is not owned or not consumable" } });
            return request;
        }
    }

    /// <summary>The store's side: what the user has paid for. Only a test's own call marks a SKU paid.</summary>
    public static class IAPStandIn
    {
        static readonly Dictionary<string, bool> paid = new Dictionary<string, bool>();
        static readonly HashSet<string> owned = new HashSet<string>();

        /// <summary>Test: the user pays for this SKU, a durable item or a consumable one.</summary>
        public static void MarkPaid(string sku, bool consumable)
        {
            paid[sku] = consumable;
            owned.Add(sku);
        }

        public static void Reset()
        {
            paid.Clear();
            owned.Clear();
            Request.Reset();
            Core.Reset();
        }

        internal static bool Checkout(string sku)
        {
            if (!paid.ContainsKey(sku)) return false;
            owned.Add(sku);
            return true;
        }

        internal static IEnumerable<string> Owned() { return new List<string>(owned); }

        internal static bool Consume(string sku)
        {
            return paid.TryGetValue(sku, out bool consumable) && consumable && owned.Remove(sku);
        }
    }

    /// <summary>The native calls: each returns a request id; nothing answers them.</summary>
    public static class CAPI
    {
        static ulong lastId;
        internal static ulong NextId() { return ++lastId; }

        /// <summary>
        /// Each of these only hands out the next id and never queues a message for it, whereas the
        /// native calls get their answers delivered through Request.RunCallbacks.
        /// </summary>
        public static ulong ovr_Leaderboard_WriteEntry(string leaderboardName, long score, byte[] extraData, uint extraDataLength, bool forceUpdate) { return NextId(); }
        public static ulong ovr_Leaderboard_GetEntries(string leaderboardName, int limit, LeaderboardFilterType filter, LeaderboardStartAt startAt) { return NextId(); }
        public static ulong ovr_Leaderboard_GetEntriesAfterRank(string leaderboardName, int limit, ulong afterRank) { return NextId(); }
        public static ulong ovr_HTTP_GetWithMessageType(string url, int messageType) { return NextId(); }
        public static ulong ovr_UnityInitWrapperStandalone(string accessToken, IntPtr loggingCB) { return NextId(); }
        public static ulong ovr_UnityInitWrapperWindows(string appId, IntPtr loggingCB) { return NextId(); }
    }
}

namespace Oculus.Platform.Models
{
    public class Purchase
    {
        public string Sku;
    }

    public class Product
    {
    }

    public class PurchaseList : List<Purchase> { }

    public class LeaderboardEntryList
    {
        public string NextUrl;
        public string PreviousUrl;
    }
}
