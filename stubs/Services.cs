// Stand-ins for the outside services: SceneManager (loads a scene that the host registered with World),
// sign-in (Social, GooglePlayGames: a local user who is always signed in; reported scores and progress are
// kept and printed), billing (UnityEngine.Purchasing: answers every purchase unpaid), ads
// (UnityEngine.Advertisements: always ready, logs each ad and reports it finished) and the walking
// controller of the standard assets (walks toward its target at its NavMeshAgent's speed).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => World.scenes.Count;

        public static void LoadScene(int sceneBuildIndex) => World.RequestScene(sceneBuildIndex);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        static Dictionary<string, long> scores = new Dictionary<string, long>();
        static Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public static void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            progress[achievementID] = value;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%")));
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled { get; set; }

        /// <summary>
        /// Does nothing here, while the real Activate makes Play Games the platform behind Social.
        /// </summary>
        public static void Activate() { }
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, UserCancelled, PaymentDeclined, Unknown }

    public interface IPurchasingModule { }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
    }

    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }

    public class ProductCollection
    {
        internal List<Product> all = new List<Product>();

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class ConfigurationBuilder
    {
        internal ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The product type is dropped here, while Unity IAP records it on the product
            // definition.
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Answers purchases paid instead of unpaid. Only tests set it.</summary>
        public static bool answersPaid;

        class Store : IStoreController, IExtensionProvider
        {
            public IStoreListener listener;

            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product)
            {
                if (answersPaid)
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }

            /// <summary>
            /// Every extension is null here, so a call such as RestoreTransactions on it throws,
            /// unlike Unity IAP, which hands back an extension object.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension => default;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            // OnInitialized runs before Initialize returns here, while in Unity IAP it arrives
            // later, once the store answers.
            listener.OnInitialized(store, store);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Debug.Log("Ad shown: " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour
    {
        public Transform target;

        void Update()
        {
            NavMeshAgent agent = GetComponent<NavMeshAgent>();
            if (target == null || !agent.enabled)
                return;
            // The move is a straight line that ignores obstacles, while the standard asset gives
            // the agent a destination and lets it path around them.
            Vector3 way = target.position - transform.position;
            float left = way.magnitude - agent.stoppingDistance;
            if (left > 0)
                transform.position += way * (Math.Min(agent.speed * Time.deltaTime, left) / way.magnitude);
        }
    }
}
