/*
 * Runs the main menu as an immediate-mode GUI and keeps the player's saved progress. Start reads
 * PlayerPrefs, or seeds it on first launch, into the gadget, ability, outfit and coin state.
 * Update handles drag scrolling, achievement reports, purchase polling and the tap that starts a
 * run, and OnGUI draws whichever screen the boolean flags and storeID select. Store purchases
 * spend TapCoins and write the new balance and ownership keys straight back to PlayerPrefs, so the
 * next Start rebuilds the same state. Real-money coin packs go through INABManager: OnEnable
 * subscribes the billing callbacks, Update asks for owned purchases while checkPurchases is set,
 * and purchaseSucceed credits and consumes them. Static fields such as inMenu, TapCoins, ability
 * and firstGadget carry state across scene loads and out to other classes.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NordarioSoftware;
/// <summary>
/// Main menu3.
/// </summary>
public class MainMenu3 : MonoBehaviour
{
    /// <summary>
    /// Applications the version.
    /// </summary>
    public float ApplicationVersion;
    /// <summary>
    /// The menu loc.
    /// </summary>
    float menuLoc;
    /// <summary>
    /// The menu I.
    /// </summary>
    int menuID;
    /// <summary>
    /// The menu items.
    /// </summary>
    public Texture2D[] menuItems;
    /// <summary>
    /// The reward prize string.
    /// </summary>
    string rewardPrizeString;
    /// <summary>
    /// The hack bypass pref.
    /// </summary>
    int hackBypassPref;
    /// <summary>
    /// The revive pref.
    /// </summary>
    int revivePref;
    /// <summary>
    /// The first run.
    /// </summary>
    string firstRun;
    /// <summary>
    /// The collect date.
    /// </summary>
    int collectDate;
    /// <summary>
    /// The tap accept.
    /// </summary>
    string tapAccept;
    /// <summary>
    /// The gender.
    /// </summary>
    string gender;
    /// <summary>
    /// The tap2 connect.
    /// </summary>
    public GameObject tap2Connect;
    /// <summary>
    /// The menu fonts.
    /// </summary>
    public Font[] menuFonts;
    /// <summary>
    /// The first gadget.
    /// </summary>
    public static Gadget firstGadget;
    /// <summary>
    /// The ability.
    /// </summary>
    public static Ability ability;
    /// <summary>
    /// The tap coins.
    /// </summary>
    public static int TapCoins = 0;
    /// <summary>
    /// The top10.
    /// </summary>
    public static List<Player> top10 = new List<Player>();
    /// <summary>
    /// The menu skin.
    /// </summary>
    public GUISkin MenuSkin;
    /// <summary>
    /// The menu elements.
    /// </summary>
    public Texture2D[] MenuElements;
    /// <summary>
    /// The move up.
    /// </summary>
    bool moveUp;
    /// <summary>
    /// The notification position.
    /// </summary>
    float notificationPos;
    /// <summary>
    /// The notification.
    /// </summary>
    public Texture2D notification;
    /// <summary>
    /// The equip.
    /// </summary>
    bool equip;
    /// <summary>
    /// The gadget objs.
    /// </summary>
    public GameObject[] gadgetObjs;
    /// <summary>
    /// The scrolling.
    /// </summary>
    bool scrolling;
    /// <summary>
    /// The _selected gadget y.
    /// </summary>
    int _selectedGadgetY;
    /// <summary>
    /// The selected gadget y.
    /// </summary>
    int selectedGadgetY;
    /// <summary>
    /// The selected gadget I.
    /// </summary>
    int selectedGadgetID;
    /// <summary>
    /// The current scroll position.
    /// </summary>
    Vector2 curScrollPos;
    /// <summary>
    /// The scroll position.
    /// </summary>
    Vector2 scrollPosition = new Vector2(0, 0);
    /// <summary>
    /// The current touch position.
    /// </summary>
    Vector2 currentTouchPos;
    /// <summary>
    /// The touch position.
    /// </summary>
    Vector2 touchPos;
    /// <summary>
    /// The store elements.
    /// </summary>
    public Texture2D[] storeElements;
    /// <summary>
    /// The gadgets.
    /// </summary>
    public List<Gadget> gadgets;
    /// <summary>
    /// The abilities.
    /// </summary>
    public List<Ability> abilities;
    /// <summary>
    /// The coins.
    /// </summary>
    public List<CoinPack> coins;
    /// <summary>
    /// The utilities.
    /// </summary>
    public List<Utility> utilities;
    /// <summary>
    /// The outfits.
    /// </summary>
    public List<Outfit> outfits;
    /// <summary>
    /// The outfit I.
    /// </summary>
    int outfitID;
    /// <summary>
    /// The store active.
    /// </summary>
    bool storeActive;
    /// <summary>
    /// The draw rewards.
    /// </summary>
    bool drawRewards;
    /// <summary>
    /// The store I.
    /// </summary>
    int storeID;
    /// <summary>
    /// The my spy.
    /// </summary>
    bool mySpy;
    /// <summary>
    /// The settings active.
    /// </summary>
    bool settingsActive;
    /// <summary>
    /// The mute sound.
    /// </summary>
    public static bool muteSound = false;
    /// <summary>
    /// The mute effects.
    /// </summary>
    public static bool muteEffects = false;
    /// <summary>
    /// The draw stats.
    /// </summary>
    bool drawStats;
    /// <summary>
    /// The draw highscore.
    /// </summary>
    bool drawHighscore;
    /// <summary>
    /// The draw credits.
    /// </summary>
    bool drawCredits;
    /// <summary>
    /// The free coins.
    /// </summary>
    bool freeCoins;
    /// <summary>
    /// The tap2 connect user.
    /// </summary>
    public static string Tap2ConnectUser;
    /// <summary>
    /// The login.
    /// </summary>
    bool login;
    /// <summary>
    /// The accept policy.
    /// </summary>
    bool acceptPolicy;
    /// <summary>
    /// The accept tap2 connect.
    /// </summary>
    bool acceptTap2Connect;
    /// <summary>
    /// The checked friends.
    /// </summary>
    public static bool checkedFriends;
    /// <summary>
    /// The checked challenges.
    /// </summary>
    public static bool checkedChallenges;
    /// <summary>
    /// The username taken.
    /// </summary>
    bool usernameTaken = true;
    /// <summary>
    /// The update time.
    /// </summary>
    public float updateTime;
    /// <summary>
    /// The updating.
    /// </summary>
    bool updating;
    /// <summary>
    /// The cur users.
    /// </summary>
    List<string> curUsers = new List<string>();
    /// <summary>
    /// The search box.
    /// </summary>
    string searchBox = string.Empty;
    /// <summary>
    /// The connection timer.
    /// </summary>
    public float connectionTimer;
    /// <summary>
    /// The check friends.
    /// </summary>
    bool checkFriends;
    /// <summary>
    /// The friend textures.
    /// </summary>
    public Texture2D[] friendTextures;
    /// <summary>
    /// The show friends.
    /// </summary>
    bool showFriends;
    /// <summary>
    /// The searching.
    /// </summary>
    public static bool searching;
    /// <summary>
    /// The show challenges.
    /// </summary>
    bool showChallenges;
    /// <summary>
    /// The challenge textures.
    /// </summary>
    public Texture2D[] challengeTextures;
    /// <summary>
    /// The reward types.
    /// </summary>
    public string[] rewardTypes;
    /// <summary>
    /// The store percentage.
    /// </summary>
    float storePercentage = 1;
    /// <summary>
    /// The daily textures.
    /// </summary>
    public Texture2D[] dailyTextures;
    /// <summary>
    /// The reward available.
    /// </summary>
    public bool rewardAvailable = false;
    /// <summary>
    /// The current year date.
    /// </summary>
    int currentYearDate;
    /// <summary>
    /// The confirm purchase.
    /// </summary>
    bool confirmPurchase;
    /// <summary>
    /// The purchase I.
    /// </summary>
    int purchaseID;
    /// <summary>
    /// The purchase I time.
    /// </summary>
    int purchaseIDTime;
    /// <summary>
    /// The number gadgets owned.
    /// </summary>
    int numberGadgetsOwned;
    /// <summary>
    /// The number abilities owned.
    /// </summary>
    int numberAbilitiesOwned;
    /// <summary>
    /// The total upgrades.
    /// </summary>
    int totalUpgrades;
    /// <summary>
    /// The number upgrades owned.
    /// </summary>
    int numberUpgradesOwned;
    /// <summary>
    /// The store2 assets.
    /// </summary>
    public Texture2D[] store2Assets;
    /// <summary>
    /// The store scroll.
    /// </summary>
    Vector2 storeScroll = new Vector2();
    /// <summary>
    /// The successful purchase.
    /// </summary>
    bool successfulPurchase;
    /// <summary>
    /// The purchase timer.
    /// </summary>
    float purchaseTimer;
    /// <summary>
    /// The show missions.
    /// </summary>
    bool showMissions;
    /// <summary>
    /// The level prefab.
    /// </summary>
    public GameObject levelPrefab;
    /// <summary>
    /// The level handler.
    /// </summary>
    GameObject levelHandler;
    /// <summary>
    /// The is verify.
    /// </summary>
    bool isVerify = false;
    /// <summary>
    /// The is debug.
    /// </summary>
    bool isDebug = false;
    /// <summary>
    /// The launch window.
    /// </summary>
    bool launchWindow;
    /// <summary>
    /// The public key.
    /// </summary>
    private string publicKey = "YOUR_BILLING_PUBLIC_KEY";
    /// <summary>
    /// The products.
    /// </summary>
    public string[] products;
    /// <summary>
    /// The subscritions.
    /// </summary>
    public string[] subscritions;
    /// <summary>
    /// The sku list.
    /// </summary>
    List<INABSkuDetail> skuList;
    /// <summary>
    /// The purchase accepted.
    /// </summary>
    bool purchaseAccepted;
    /// <summary>
    /// The purchases.
    /// </summary>
    string purchases;
    /// <summary>
    /// The check purchases.
    /// </summary>
    bool checkPurchases;
    /// <summary>
    /// The checking.
    /// </summary>
    bool checking;
    /// <summary>
    /// The log message.
    /// </summary>
    private string log_message = "log_message"; 
    /// <summary>
    /// The day when started.
    /// </summary>
    int dayWhenStarted;
    /// <summary>
    /// The draw settings.
    /// </summary>
    bool drawSettings;
    /// <summary>
    /// The alpha down.
    /// </summary>
    bool alphaDown;
    /// <summary>
    /// The alpha.
    /// </summary>
    float alpha;
    /// <summary>
    /// The my spy selection.
    /// </summary>
    int mySpySelection = -1;
    /// <summary>
    /// The my spy view.
    /// </summary>
    Vector2 mySpyView = Vector2.zero;
    /// <summary>
    /// The sound icons.
    /// </summary>
    public Texture2D[] soundIcons;
    /// <summary>
    /// The previous menu.
    /// </summary>
    int previousMenu = -1;

    /// <summary>
    /// The x transition.
    /// </summary>
    float xTransition = 0;

    /// <summary>
    /// The click icon object.
    /// </summary>
    public GameObject ClickIconObj;

    /// <summary>
    /// The track stats.
    /// </summary>
    public static bool trackStats;

    /// <summary>
    /// Setups the finished.
    /// </summary>
    /// <param name="result">Result.</param>
    void setupFinished(INABResult result)
    {
        // Handler for setupFinishedEvent, which fires after the INABManager.initialize call in
        // Start. The result only becomes text in log_message; no menu state depends on it.
        if (result.isSuccess)
        {
            log_message = "[setupFinished] OK : " + result.message;
        }
        else
        {
            log_message = "[setupFinished] FAIL : " + result.message;
        }
    }

    /// <summary>
    /// Purchases the fail.
    /// </summary>
    /// <param name="msg">Message.</param>
    void purchaseFail(INABResult msg)
    {
        // Handler for getPurchasesFailEvent. checkPurchases is left as it is, so while it stays
        // true Update keeps calling INABManager.getPurchases on every menu frame after a failure.
        log_message = "[getPurchase] FAIL : " + msg.message;
    }

    /// <summary>
    /// Skus the details.
    /// </summary>
    /// <param name="skudetails">Skudetails.</param>
    void skuDetails(List<INABSkuDetail> skudetails)
    {
        // Handler for getSkuDetailsEvent. The message records how many SKU entries arrived, for
        // example "[getSkuDetail] OK : 5" for five products.
        log_message = "[getSkuDetail] OK : " + skudetails.Count;
        skuList = skudetails;
        launchWindow = true;
    }

    /// <summary>
    /// Skus the details fail.
    /// </summary>
    /// <param name="result">Result.</param>
    void skuDetailsFail(INABResult result)
    {
        // Unlike the success handler, the failure text carries both the numeric code and the
        // message from INABResult, separated by colons.
        log_message = "[getSkuDetail] FAIL : " + result.code + " : " + result.message;
    }

    /// <summary>
    /// Buys the product.
    /// </summary>
    /// <param name="product">Product.</param>
    void buyProduct(INABPurchase product)
    {
        // Handler for getBuyIntentEvent, raised after CoinStore calls INABManager.buyProduct. No
        // coins are credited here; they arrive later, when the getPurchases poll in Update reports
        // the SKU to purchaseSucceed.
        log_message = "[buyIndent] OK : " + product.token;
    }

    /// <summary>
    /// Buys the product fail.
    /// </summary>
    /// <param name="message">Message.</param>
    void buyProductFail(INABResult message)
    {
        // Handler for getBuyIntentFailEvent. The CoinStore button has already set checkPurchases
        // to true, so the per-frame purchase polling carries on even though the buy intent failed.
        log_message = "[buyIndent] FAIL : " + message.code + " : " + message.message;
    }

    /// <summary>
    /// Consumes the product.
    /// </summary>
    /// <param name="msg">Message.</param>
    void consumeProduct(INABPurchase msg)
    {
        // Handler for consumePurchaseEvent, which answers the INABManager.consumePurchase calls
        // made in purchaseSucceed. The coins were added to TapCoins before this confirmation
        // arrives.
        log_message = "[consume] OK : " + msg.ToString() + "";
    }

    /// <summary>
    /// Consumes the product fail.
    /// </summary>
    /// <param name="msg">Message.</param>
    void consumeProductFail(INABResult msg)
    {
        // This handler appends with += and a trailing newline, while every other handler
        // overwrites log_message. Consume failures therefore pile up as separate lines until
        // another handler replaces the whole text.
        log_message += "[consume] FAIL : " + msg.code + " : " + msg.message + "" + "\n";
    }

    /// <summary>
    /// Purchases the success.
    /// </summary>
    /// <param name="list">List.</param>
    void purchaseSucceed(List<INABPurchase> list)
    {
        // Handler for getPurchasesEvent. The list holds the SKUs the store reports as owned, so
        // non-consumables come back on every poll. Coin packs are credited and then consumed;
        // consuming is how in-app billing removes a consumable from later owned-purchase lists.
        checking = true;
        // An empty list changes nothing, not even checkPurchases, so Update's polling continues.
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // remove_ads and coin_hack are never consumed. They are only recorded as the
                // string "True" under their PlayerPrefs keys, and each later poll writes the same
                // value again.
                if (list[i].sku == "remove_ads")
                {
                    PlayerPrefs.SetString("Remove_Ads", "True");
                }
                if (list[i].sku == "coin_hack")
                {
                    PlayerPrefs.SetString("Coin_Hack", "True");
                }

                // Each coin pack adds a fixed amount and saves the total at once. For example,
                // 1,200 coins plus coin_pack_1 gives 11,200 under Long_Run_TapCoins. Packs 1 to 5
                // add 10,000, 25,000, 50,000, 100,000 and 250,000.
                if (list[i].sku == "coin_pack_1")
                {
                    TapCoins += 10000;
                    PlayerPrefs.SetInt("Long_Run_TapCoins", TapCoins);

                    // The outcome of the consume call comes back through consumeProduct or
                    // consumeProductFail; the coins above are already counted either way.
                    INABManager.consumePurchase(list[i]);
                    // Clearing checkPurchases stops the per-frame getPurchases call in Update. The
                    // CoinStore buy button sets it back to true before the next coin purchase.
                    checkPurchases = false;
                }

                // Same steps as coin_pack_1, with 25,000 coins: add, save, consume, stop polling.
                if (list[i].sku == "coin_pack_2")
                {
                    TapCoins += 25000;
                    PlayerPrefs.SetInt("Long_Run_TapCoins", TapCoins);

                    INABManager.consumePurchase(list[i]);
                    checkPurchases = false;
                }

                if (list[i].sku == "coin_pack_3")
                {
                    TapCoins += 50000;
                    PlayerPrefs.SetInt("Long_Run_TapCoins", TapCoins);

                    INABManager.consumePurchase(list[i]);
                    checkPurchases = false;
                }

                if (list[i].sku == "coin_pack_4")
                {
                    TapCoins += 100000;
                    PlayerPrefs.SetInt("Long_Run_TapCoins", TapCoins);

                    INABManager.consumePurchase(list[i]);
                    checkPurchases = false;
                }

                if (list[i].sku == "coin_pack_5")
                {
                    TapCoins += 250000;
                    PlayerPrefs.SetInt("Long_Run_TapCoins", TapCoins);

                    INABManager.consumePurchase(list[i]);
                    checkPurchases = false;
                }
            }
        }
    }

    /// <summary>
    /// Supports the billing.
    /// </summary>
    /// <param name="flag">Flag.</param>
    void supportBilling(bool flag)
    {
        // Handler for isBillingSupportedEvent. The flag only picks which text goes into
        // log_message.
        if (flag)
        {
            log_message = "Support Billing";
        }
        else
        {
            log_message = "NotSupport Billing";
        }

    }

    /// <summary>
    /// Verification the specified data and signature.
    /// </summary>
    /// <param name="data">Data.</param>
    /// <param name="signature">Signature.</param>
    void verification(string data, string signature)
    {
        // Handler for veryficationEvent. The data and signature strings are only joined into
        // log_message, separated by a comma.
        log_message = "[Verification] : " + data + " , " + signature;

    }

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        // Every billing callback is attached here and detached in OnDisable. The listener events
        // are static, so a handler left attached would keep this component reachable and would
        // still be invoked after the menu object is disabled or destroyed.
        INABSListener.consumePurchaseEvent += consumeProduct;
        INABSListener.consumePurchaseFailEvent += consumeProductFail;

        INABSListener.getBuyIntentEvent += buyProduct;
        INABSListener.getBuyIntentFailEvent += buyProductFail;

        INABSListener.getPurchasesEvent += purchaseSucceed;
        INABSListener.getPurchasesFailEvent += purchaseFail;

        INABSListener.setupFinishedEvent += setupFinished;

        INABSListener.getSkuDetailsEvent += skuDetails;
        INABSListener.getSkuDetailsFailEvent += skuDetailsFail;

        INABSListener.isBillingSupportedEvent += supportBilling;

        INABSListener.veryficationEvent += verification;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        // Mirror of OnEnable, with one removal per subscription. A new handler added there needs
        // the matching -= here.
        INABSListener.consumePurchaseEvent -= consumeProduct;
        INABSListener.consumePurchaseFailEvent -= consumeProductFail;

        INABSListener.getBuyIntentEvent -= buyProduct;
        INABSListener.getBuyIntentFailEvent -= buyProductFail;

        INABSListener.getPurchasesEvent -= purchaseSucceed;
        INABSListener.getPurchasesFailEvent -= purchaseFail;

        INABSListener.setupFinishedEvent -= setupFinished;

        INABSListener.getSkuDetailsEvent -= skuDetails;
        INABSListener.getSkuDetailsFailEvent -= skuDetailsFail;

        INABSListener.isBillingSupportedEvent -= supportBilling;

        INABSListener.veryficationEvent -= verification;
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // With useGUILayout off, Unity skips the Layout event pass for this component's OnGUI.
        // That is why every control in this class is placed with GUI and an explicit Rect; a
        // GUILayout call added to this class would not work.
        useGUILayout = false;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Google Play Games is made the Social.Active platform only outside the editor, and the
        // casts to PlayGamesPlatform elsewhere in this class rely on that activation. The sign-in
        // callback ignores the result, so a failed sign-in leaves the menu unchanged.
        if (Application.isEditor == false)
        {
            GooglePlayGames.PlayGamesPlatform.Activate();

            Social.localUser.Authenticate((bool success) => { });
        }
        // Polling for owned purchases starts at once. Any coin pack that was bought but not
        // consumed in an earlier session is therefore credited by purchaseSucceed on the first
        // menu frames.
        checkPurchases = true;
        // Fills curUsers in the background; Start carries on without waiting for the reply.
        StartCoroutine(GetAllUsers());
        TrackerDisplay.players.Clear();
        StartCoroutine(TrackerDisplay.GetStats());
        // updateStatus returns to 0 until checkVersion answers; checkVersion then sets 1, 2 or 3.
        updateStatus = 0;
        // -1 means no gadget or ability card is selected. GadgetStore and AbilityStore open the
        // duration picker only for the card whose index equals purchaseID.
        purchaseID = -1;
        // Stat tracking defaults to on: a missing key is seeded with 1, and afterwards only a
        // stored 0 turns trackStats off. The Settings toggle writes 0 or 1 back to the same key.
        if (!PlayerPrefs.HasKey("StatTracking"))
        {
            PlayerPrefs.SetInt("StatTracking", 1);
        }
        if (PlayerPrefs.GetInt("StatTracking") == 0)
        {
            trackStats = false;
        }
        else
        {
            trackStats = true;
        }
        // Every analytics call in this class sits behind the same two checks: trackStats from the
        // pref, and a live GoogleAnalytics.instance. A scene without the analytics object
        // therefore logs nothing and raises no error.
        if (trackStats == true)
        {
            if (GoogleAnalytics.instance)
            {
                GoogleAnalytics.instance.LogScreen("Main Menu");
            }
        }
        dayWhenStarted = System.DateTime.Now.Day;
        if (Application.isEditor == false)
        {
            // The billing library is initialised only outside the editor; setupFinished receives
            // the result.
            INABManager.initialize(this.publicKey);
        }

        // inMenu is static, so a scene reload keeps its previous value. True shows the menu with
        // the character standing still; false means the scene starts straight into a run, with the
        // running animation on and the gadgets refreshed.
        if (inMenu == true)
        {
            // checkUpdate is static, and checkVersion clears it after any reply that reaches the
            // server, so the check runs once per session. After a network error it stays true, and
            // the next Start in the menu tries again.
            if (checkUpdate == true && Application.internetReachability != NetworkReachability.NotReachable)//Check Version
            {
                StartCoroutine(checkVersion());
                // The notification stays up until checkVersion dismisses it. When the server
                // reports a newer version, checkVersion leaves it showing.
                Notification.DrawNotification("Checking For Update", "Checking if this version is the latest", Notification.NotificationType.UpdateCheck, 30);
            }

            // Requires a scene object named Player with a PlayerController2, whose newFemale
            // object has an Animator with a bool parameter named Running.
            GameObject.Find("Player").GetComponent<PlayerController2>().newFemale.GetComponent<Animator>().SetBool("Running", false);
        }
        else
        {
            GameObject.Find("Player").GetComponent<PlayerController2>().newFemale.GetComponent<Animator>().SetBool("Running", true);

            GadgetHandler.UpdateGadgets();
        }
        // Statistics are loaded in every scene, before the Stats screen or a run reads the
        // counters.
        Statistics.LoadAll();

        // The two scene names checked here bypass the menu. The run starts with gadgets[0] as both
        // current and first gadget, and its cooldown is copied into UI, so gadgets needs at least
        // one entry. Saved selections in PlayerPrefs are not read in these scenes.
        if (Application.loadedLevelName == "1. Danas Test Scene")
        {
            inMenu = false;
            GadgetHandler.currentGadget = gadgets[0];
            GadgetHandler.firstGadget = gadgets[0];
            UI.coolDownTimerOne = GadgetHandler.firstGadget.cooldownTime;
        }
        else if (Application.loadedLevelName == "Tutorial Level")
        {
            inMenu = false;
            // Only the tutorial also forces the first ability; the test scene keeps whatever the
            // static ability already holds.
            ability = abilities[0];
            GadgetHandler.currentGadget = gadgets[0];
            GadgetHandler.firstGadget = gadgets[0];
            UI.coolDownTimerOne = GadgetHandler.firstGadget.cooldownTime;
        }
        else
        {
            // Every other scene is treated as the menu scene. This branch loads and normalises all
            // saved progress before the first menu frame.
            updating = false;

            //DailyReward

            currentYearDate = DateTime.Now.DayOfYear;

            // Only the day of the year (1 to 366) is stored and compared, not the year. When
            // today's value differs from the last collection, Store_Percentage in PlayerPrefs is
            // reset to 1 and the reward is flagged as available. For example, a last collection on
            // day 40 with today being day 41 sets rewardAvailable to true.
            if (PlayerPrefs.GetInt("Daily_Rewards_LastCollect") == currentYearDate)
            {
                rewardAvailable = false;
            }

            if (PlayerPrefs.GetInt("Daily_Rewards_LastCollect") != currentYearDate)
            {
                PlayerPrefs.SetFloat("Store_Percentage", 1);
                rewardAvailable = true;
            }

            acceptTap2Connect = false;

            // Same reset that the store button in MenuTabBar performs.
            selectedGadgetID = -2;
            selectedGadgetY = 0;

            // Long_Run_TapCoins doubles as the first-launch marker. When it is missing, the
            // defaults below are written, including the free first gadget, and the balance starts
            // at 0.
            if (PlayerPrefs.HasKey("Long_Run_TapCoins"))//Setup Prefs
            {
                TapCoins = PlayerPrefs.GetInt("Long_Run_TapCoins");
            }
            else
            {
                PlayerPrefs.SetInt("Controls", 1);
                PlayerPrefs.SetInt("Daily_Rewards_Combo", 0);
                PlayerPrefs.SetString("Daily_Rewards_Prize", string.Empty);
                PlayerPrefs.SetInt("Daily_Rewards_LastCollect", 0);
                PlayerPrefs.SetInt("Long_Run_TapCoins", 0);
                // These "True"/"False" strings are later compared exactly, capital first letter
                // included: firstRun in OnGUI and Update, and the Tap2Connect flags further down.
                PlayerPrefs.SetString("Long_Run_FirstRun", "True");
                //Tap2Connect
                PlayerPrefs.SetString("Tap_2_Connect_Accept", "False");
                PlayerPrefs.SetString("Tap_2_Connect_Confirm", "False");
                // A -Gadget value of 1 means owned with upgradeLevel 0, because the loading loop
                // subtracts 1. A -GadgetRuns value of -1 is the same value a forever purchase
                // writes, so the starting gadget never runs out.
                PlayerPrefs.SetInt(gadgets[0].name + "-Gadget", 1);
                PlayerPrefs.SetInt(gadgets[0].name + "-GadgetRuns", -1);
                // LongRun_FirstGadget holds an index into gadgets, so 0 equips gadgets[0]; the
                // second slot starts at -1.
                PlayerPrefs.SetInt("LongRun_FirstGadget", 0);
                PlayerPrefs.SetInt("LongRun_SecondGadget", -1);
                TapCoins = PlayerPrefs.GetInt("Long_Run_TapCoins");
            }

            // Automatic login happens only when both flags were saved as exactly "True". The
            // stored user name also goes into the static Tap2ConnectUser, which LoadFromCloud uses
            // to build its keys.
            if (PlayerPrefs.GetString("Tap_2_Connect_Accept") == "True" && PlayerPrefs.GetString("Tap_2_Connect_Confirm") == "True")
            {
                Tap2ConnectUser = PlayerPrefs.GetString("Tap_2_Connect_User");
                Tap2Connect.LoginUser(Tap2ConnectUser, PlayerPrefs.GetString("Tap_2_Connect_Pass"));
            }

            // First pass normalises the run counters. Owned gadgets (-Gadget of 1 or more) without
            // a runs key get -1, meaning unlimited; gadgets not owned get 0. The second loop
            // relies on every gadget having a runs value after this pass.
            for (int i = 0; i < gadgets.Count; i++)
            {
                if (PlayerPrefs.GetInt(gadgets[i].name + "-Gadget") >= 1)
                {
                    if (!PlayerPrefs.HasKey(gadgets[i].name + "-GadgetRuns"))
                    {
                        PlayerPrefs.SetInt(gadgets[i].name + "-GadgetRuns", -1);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt(gadgets[i].name + "-GadgetRuns", 0);
                }
            }

            // Second pass rebuilds each gadget's runtime fields from PlayerPrefs. Example: -Gadget
            // 3 with -GadgetRuns 12 gives gadgetPurchased true, remainingUseTimes 12 and
            // upgradeLevel 2. Its stats come from upgrades[1], and the first new tags of
            // upgrades[0] and upgrades[1] are added to interactTags.
            for (int i = 0; i < gadgets.Count; i++)
            {
                gadgets[i].remainingUseTimes = PlayerPrefs.GetInt(gadgets[i].name + "-GadgetRuns");

                // A runs value of 0 marks a timed purchase that has been used up. The gadget then
                // counts as not purchased, even though its -Gadget key is still 1 or more.
                if (gadgets[i].remainingUseTimes == 0)
                {
                    gadgets[i].gadgetPurchased = false;
                }

                if (PlayerPrefs.GetInt(gadgets[i].name + "-Gadget") >= 1)
                {
                    if (gadgets[i].remainingUseTimes != 0)
                    {
                        gadgets[i].gadgetPurchased = true;
                    }
                    // Stored value minus one. UpgradeStore saves 1 + upgradeLevel, so the two stay
                    // consistent.
                    gadgets[i].upgradeLevel = PlayerPrefs.GetInt(gadgets[i].name + "-Gadget") - 1;

                    // Distance, cooldown and use time are assigned, not added, from the highest
                    // owned upgrade entry, so each entry in upgrades holds the full values for its
                    // level. At level 0 the gadget keeps its own starting values.
                    if (gadgets[i].upgradeLevel > 0)
                    {
                        gadgets[i].distance = gadgets[i].upgrades[gadgets[i].upgradeLevel - 1].distanceChange;
                        gadgets[i].cooldownTime = gadgets[i].upgrades[gadgets[i].upgradeLevel - 1].cooldownChange;
                        gadgets[i].useTime = gadgets[i].upgrades[gadgets[i].upgradeLevel - 1].useTimeChange;
                    }

                    // Each owned upgrade contributes only the first tag of its newTags list; an
                    // upgrade with an empty list adds nothing.
                    for (int x = 0; x < gadgets[i].upgradeLevel; x++)
                    {
                        if (gadgets[i].upgrades[x].newTags.Count > 0)
                        {
                            gadgets[i].interactTags.Add(gadgets[i].upgrades[x].newTags[0]);
                        }
                    }
                }
                else
                {
                    gadgets[i].gadgetPurchased = false;
                }
            }
            // Dash is granted as owned and unlimited whenever this key is missing.
            if (!PlayerPrefs.HasKey("Dash-Ability"))
            {
                PlayerPrefs.SetInt("Dash-Ability", 1);
                PlayerPrefs.SetInt("Dash-AbilityRuns", -1);
            }
            // Outfit 3 is the default, so outfits must hold at least four entries. The same outfit
            // is also marked owned on every Start, a few lines below.
            if (!PlayerPrefs.HasKey("LongRun_Outfit"))
            {
                outfitID = 3;
                PlayerPrefs.SetInt("LongRun_Outfit", 3);
            }
            // Abilities are rebuilt with the same rules as gadgets: a runs value of 0 means used
            // up, and an owned key with runs left means purchased.
            for (int i = 0; i < abilities.Count; i++)
            {
                abilities[i].remainingUseTimes = PlayerPrefs.GetInt(abilities[i].name + "-AbilityRuns");

                if (abilities[i].remainingUseTimes == 0)
                {
                    abilities[i].purchased = false;
                }

                if (PlayerPrefs.GetInt(abilities[i].name + "-Ability") >= 1)
                {
                    if (abilities[i].remainingUseTimes != 0)
                    {
                        abilities[i].purchased = true;
                    }
                }
                else if (abilities[i].name != "Dash")
                {
                    // Dash is excluded from this reset, so its purchased flag is never cleared
                    // just because its -Ability key reads below 1.
                    abilities[i].purchased = false;
                }
            }
            // Outfit ownership is stored as the lowercase string "true" under the outfit's name,
            // and the comparison below is exact.
            PlayerPrefs.SetString(outfits[3].name, "true");
            for (int i = 0; i < outfits.Count; i++)
            {
                if (PlayerPrefs.GetString(outfits[i].name) == "true")
                {
                    outfits[i].purchased = true;
                }
            }

            // The stored index must be a valid position in gadgets. A value of -1 leaves the
            // static firstGadget holding whatever it had before.
            if (PlayerPrefs.GetInt("LongRun_FirstGadget") > -1)
            {
                firstGadget = gadgets[PlayerPrefs.GetInt("LongRun_FirstGadget")];
            }
            // The ability slot defaults to index 0 if no ability was ever chosen.
            if (!PlayerPrefs.HasKey("LongRun_Ability"))
            {
                PlayerPrefs.SetInt("LongRun_Ability", 0);
            }
            if (PlayerPrefs.GetInt("LongRun_Ability") > -1)
            {
                ability = abilities[PlayerPrefs.GetInt("LongRun_Ability")];
            }

            // Copies prefs into fields. tapAccept gates the Tap2Connect refresh in Update, and
            // firstRun gates tap-to-play; UtilityStore reloads revivePref and hackBypassPref after
            // a purchase.
            rewardPrizeString = PlayerPrefs.GetString("Daily_Rewards_Prize");
            hackBypassPref = PlayerPrefs.GetInt("hackBypass");
            revivePref = PlayerPrefs.GetInt("respawn");
            firstRun = PlayerPrefs.GetString("Long_Run_FirstRun");
            collectDate = PlayerPrefs.GetInt("Daily_Rewards_LastCollect");
            tapAccept = PlayerPrefs.GetString("Tap_2_Connect_Accept");
            gender = PlayerPrefs.GetString("Tap_2_Connect_Gender");
        }
        // Runs in every scene branch. The gadget models are shown to match firstGadget, and then
        // the outfit saved in PlayerPrefs is applied to the character.
        UpdateVisualGadgets();
        if (PlayerPrefs.HasKey("LongRun_Outfit"))
        {
            outfitID = PlayerPrefs.GetInt("LongRun_Outfit");
        }
        UpdateOutfit();
    }

    /// <summary>
    /// Calculates the gadgets owned.
    /// </summary>
    void CalculateGadgetsOwned()
    {
        // Called on every menu frame from Update. Counts gadgets whose gadgetPurchased flag is
        // set; the result feeds the store hub label and the four-gadget check in Update.
        int __numberGadgetsOwned = 0;

        foreach (Gadget g in gadgets)
        {
            if (g.gadgetPurchased)
            {
                __numberGadgetsOwned += 1;
            }
        }

        if (__numberGadgetsOwned != numberGadgetsOwned)
        {
            numberGadgetsOwned = __numberGadgetsOwned;
        }
        print(__numberGadgetsOwned);
        // One-time achievement increment per install, outside the editor. The step equals the
        // count at that moment, and the PlayerPrefs flag then blocks every later call. Example:
        // two gadgets owned on the first menu frame sends an increment of 2, and gadgets bought
        // later add nothing through this method.
        if ((!Application.isEditor) && (!PlayerPrefs.HasKey("Gadget_Achievement")))
        {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_1", __numberGadgetsOwned, (bool success) => { });
            PlayerPrefs.SetString("Gadget_Achievement", "true");
        }
    }

    /// <summary>
    /// Calculates the upgrades owned.
    /// </summary>
    void CalculateUpgradesOwned()
    {
        // Sums upgradeLevel over all gadgets, so levels 2, 0 and 5 give 7. The total is shown
        // against gadgets.Count * 5 on the store hub and compared with 20 in Update.
        int __numberUpgradesOwned = 0;

        foreach (Gadget g in gadgets)
        {
            __numberUpgradesOwned += g.upgradeLevel;
        }

        if (__numberUpgradesOwned != numberUpgradesOwned)
        {
            numberUpgradesOwned = __numberUpgradesOwned;
        }
        // Same one-shot pattern as CalculateGadgetsOwned, with its own PlayerPrefs flag key.
        if ((!Application.isEditor) && (!PlayerPrefs.HasKey("Upgrade_Achievements")))
        {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_2", __numberUpgradesOwned, (bool success) => { });
            PlayerPrefs.SetString("Upgrade_Achievements", "true");
        }
    }

    /// <summary>
    /// Calculates the abilities owned.
    /// </summary>
    void CalculateAbilitiesOwned()
    {
        // Counts purchased abilities; Dash counts too once Start has marked it purchased.
        int __numberAbilitiesOwned = 0;

        foreach (Ability a in abilities)
        {
            if (a.purchased)
            {
                __numberAbilitiesOwned += 1;
            }
        }

        if (__numberAbilitiesOwned != numberAbilitiesOwned)
        {
            numberAbilitiesOwned = __numberAbilitiesOwned;
        }

        // One-shot increment guarded by its own flag, as in the two methods above.
        if ((!Application.isEditor) && (!PlayerPrefs.HasKey("Ability_Achievement")))
        {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_1", __numberAbilitiesOwned, (bool success) => { });
            PlayerPrefs.SetString("Ability_Achievement", "true");
        }
    }

    /// <summary>
    /// Updates the visual gadgets.
    /// </summary>
    void UpdateVisualGadgets()
    {
        // Hides every gadget model, then shows the one whose position among the first three
        // gadgets holds the same object as firstGadget. A null firstGadget, or one at index 3 or
        // later, leaves all models hidden. gadgets and gadgetObjs need at least three entries.
        foreach (GameObject obj in gadgetObjs)
        {
            obj.SetActive(false);
        }

        if (firstGadget == gadgets[0])
        {
            gadgetObjs[0].SetActive(true);
        }
        if (firstGadget == gadgets[1])
        {
            gadgetObjs[1].SetActive(true);
        }
        if (firstGadget == gadgets[2])
        {
            gadgetObjs[2].SetActive(true);
        }
    }

    /// <summary>
    /// Updates the outfit.
    /// </summary>
    public void UpdateOutfit()
    {
        // outfitObjs and outfits are matched by index. The active index also copies that outfit's
        // playerSkin onto the material of bodyParts[3] on the Player object. An outfitID outside
        // the array hides every model and leaves the skin unchanged.
        for (int i = 0; i < outfitObjs.Length; i++)
        {
            if (outfitID == i)
            {
                outfitObjs[i].SetActive(true);
                GameObject.Find("Player").GetComponent<PlayerController2>().bodyParts[3].renderer.material.mainTexture = outfits[i].playerSkin;
            }
            else
            {
                outfitObjs[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // Until the owned counts reach 4 gadgets and 4 abilities, a 0% progress report goes out on
        // every frame. When both reach 4, one 100% report is sent, and the static flag stops
        // further reports for the rest of the session.
        if (!sendAllGadgetAchievement)
        {
            if (numberGadgetsOwned == 4 && numberAbilitiesOwned == 4)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100.0f, (bool success) => { });
                sendAllGadgetAchievement = true;
            }
            else
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 0.0f, (bool success) => { });
            }
        }

        // Same pattern for upgrades, which need exactly 20 owned levels, for example four gadgets
        // at five levels each.
        if (!sendUpgradeAchievement)
        {
            if (numberUpgradesOwned == 20)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100.0f, (bool success) => { });
                sendUpgradeAchievement = true;
            }
            else
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 0.0f, (bool success) => { });
            }
        }

        // Everything below runs only while inMenu is true. Once a run starts, this Update does
        // nothing except the achievement checks above.
        if (inMenu == true)
        {
            // While checkPurchases is set, owned purchases are requested on every frame outside
            // the editor. purchaseSucceed clears the flag once it consumes a coin pack.
            if (checkPurchases == true && Application.isEditor == false)
            {
                INABManager.getPurchases("inapp");
            }
            // The purchase banner drawn by the store and My Spy screens lasts about one second:
            // purchaseTimer adds frame time, and once it passes 1 both the timer and the flag
            // reset.
            if (successfulPurchase == true)
            {
                purchaseTimer += 1 * Time.deltaTime;
                if (purchaseTimer > 1)
                {
                    purchaseTimer = 0;
                    successfulPurchase = false;
                }
            }
            // While My Spy is open, the character turns 30 units per second through the static
            // menuRotation, and the extra camera renders. Closing the screen switches that camera
            // off again.
            if (mySpy == true)
            {
                PlayerController2.menuRotation += 30 * Time.deltaTime;
                mySpyCamera.enabled = true;
            }
            else
            {
                mySpyCamera.enabled = false;
            }

            if (Input.GetMouseButtonDown(0))
            {

            }

            // The level handler is found by tag or created from levelPrefab. The null test runs
            // every menu frame, so a destroyed handler is replaced on the next frame.
            if (levelHandler == null)
            {
                if (GameObject.FindWithTag("LevelHandler"))
                {
                    levelHandler = GameObject.FindWithTag("LevelHandler");
                }
                else
                {
                    levelHandler = Instantiate(levelPrefab) as GameObject;
                }
            }

            {
                // The counts are recomputed every frame, so labels and achievement checks follow a
                // purchase made in the previous OnGUI pass.
                CalculateGadgetsOwned();
                CalculateUpgradesOwned();
                CalculateAbilitiesOwned();
            }

            //Tap2Connect Logic
            if (tapAccept == "True")
            {
                // Refresh cycle for friends and challenges. When both public static check flags
                // are true, this class clears them and resets the timer and updating. While idle,
                // the timer counts up; after updateTime seconds Tap2ConnectUpdate sends both
                // requests and sets updating, which halts the count. With updateTime at 30, the
                // next pair of requests goes out 30 seconds after the previous pair finished.
                if (Tap2Connect.LoggedUser != string.Empty)
                {
                    if (MainMenu3.checkedChallenges == true && MainMenu3.checkedFriends == true)
                    {
                        connectionTimer = 0;
                        MainMenu3.checkedChallenges = false;
                        MainMenu3.checkedFriends = false;
                        updating = false;
                    }
                    if (!updating)
                    {
                        connectionTimer += 1 * Time.deltaTime;
                        if (connectionTimer > updateTime)
                        {
                            Tap2ConnectUpdate();
                        }
                    }
                }
            }
            //end tap2connect logic

            if (mySpySelection > -1)
            {
                // The My Spy list offset is held to 0..50 before the drag handling below runs, so
                // an overshoot from this frame's drag is clamped on the next frame.
                if (mySpyView.y < 0)
                {
                    mySpyView.y = 0;
                }
                if (mySpyView.y > 50f)
                {
                    mySpyView.y = 50f;
                }
                // On press, the finger position and the current offset are saved as the drag
                // origin.
                if (Input.GetMouseButtonDown(0))
                {
                    touchPos = Input.mousePosition;
                    curScrollPos = mySpyView;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    // scrolling blocks the item buttons in DrawMySpy while a drag is moving the
                    // view, and releasing clears it.
                    scrolling = false;
                }
                if (Input.GetMouseButton(0))
                {
                    currentTouchPos = Input.mousePosition;
                    // A drag moves the view only inside the lower-left 550 by 501 area, since
                    // Input.mousePosition counts from the bottom-left, and only after vertical
                    // travel exceeds 2 * aspectRatio.x pixels. The offset is the saved offset
                    // minus twice the travel less 2. Pressing at y 300 and moving to y 340 gives
                    // 300 - 340 - 2 = -42; doubled that is -84, so the offset grows by 84.
                    if (new Rect(0f, 0 * UI.aspectRatio.y, 550 * UI.aspectRatio.x, 501 * UI.aspectRatio.y).Contains(Input.mousePosition) && Mathf.Abs(touchPos.y - currentTouchPos.y) > 2 * UI.aspectRatio.x)
                    {
                        mySpyView = new Vector2(curScrollPos.x - (currentTouchPos.x - touchPos.x - 2) * 2, curScrollPos.y - (touchPos.y - currentTouchPos.y - 2) * 2);
                        scrolling = true;
                    }
                }
            }

            // The store screens, daily rewards and statistics all share storeScroll, so the limits
            // are applied here per screen before the drag code below updates it.
            if (storeActive == true || drawRewards == true || drawStats == true)
            {
                // Statistics scroll vertically between 0 and 1500 scaled units.
                if (drawStats == true)
                {
                    if (storeScroll.y < 0 * UI.aspectRatio.y)
                    {
                        storeScroll.y = 0 * UI.aspectRatio.y;
                    }
                    if (storeScroll.y > 1500 * UI.aspectRatio.y)
                    {
                        storeScroll.y = 1500 * UI.aspectRatio.y;
                    }
                }

                // Horizontal limits are 650 for the hub and 580 for rewards. For the list screens
                // the limit grows with the item count: six gadgets with aspectRatio.x 1.5 allow 6
                // * 50 * 1.5 = 450. The coin screen uses a fixed 920.
                if (storeID == 0)
                {
                    if (drawRewards == true)
                    {
                        if (storeScroll.x > 580 * UI.aspectRatio.x)
                        {
                            storeScroll.x = 580 * UI.aspectRatio.x;
                        }
                    }
                    else
                    {
                        if (storeScroll.x > 650 * UI.aspectRatio.x)
                        {
                            storeScroll.x = 650 * UI.aspectRatio.x;
                        }
                    }
                }
                if (storeID == 1)
                {
                    if (storeScroll.x > gadgets.Count * 50 * UI.aspectRatio.x)
                    {
                        storeScroll.x = gadgets.Count * 50 * UI.aspectRatio.x;
                    }
                }
                if (storeID == 2)
                {
                    if (storeScroll.x > gadgets.Count * 50 * UI.aspectRatio.x)
                    {
                        storeScroll.x = gadgets.Count * 50 * UI.aspectRatio.x;
                    }
                }
                if (storeID == 3)
                {
                    if (storeScroll.x > utilities.Count * 50 * UI.aspectRatio.x)
                    {
                        storeScroll.x = utilities.Count * 50 * UI.aspectRatio.x;
                    }
                }
                if (storeID == 4)
                {
                    if (storeScroll.x > 920 * UI.aspectRatio.x)
                    {
                        storeScroll.x = 920 * UI.aspectRatio.x;
                    }
                }
                if (storeID == 5)
                {
                    if (storeScroll.x > abilities.Count * 50 * UI.aspectRatio.x)
                    {
                        storeScroll.x = abilities.Count * 50 * UI.aspectRatio.x;
                    }
                }
                // Every screen shares the lower horizontal limit of 0; only statistics get a lower
                // vertical limit.
                if (storeScroll.x < 0)
                {
                    storeScroll.x = 0;
                }

                if (Input.GetMouseButtonDown(0))
                {
                    touchPos = Input.mousePosition;
                    curScrollPos = storeScroll;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    scrolling = false;
                }
                if (Input.GetMouseButton(0))
                {
                    currentTouchPos = Input.mousePosition;
                    // Same drag rule as the My Spy list, applied over the whole screen. The start
                    // threshold tests only vertical travel; once it is passed, both axes follow
                    // the finger.
                    if (new Rect(0 * UI.aspectRatio.x, 0 * UI.aspectRatio.y, Screen.width, Screen.height).Contains(Input.mousePosition) && Mathf.Abs(touchPos.y - currentTouchPos.y) > 2 * UI.aspectRatio.x)
                    {
                        storeScroll = new Vector2(curScrollPos.x - (currentTouchPos.x - touchPos.x - 2) * 2, curScrollPos.y - (touchPos.y - currentTouchPos.y - 2) * 2);
                        scrolling = true;
                    }
                }
            }
            else
            {


                // With no overlay open, releasing the mouse left of 733 scaled units while the
                // side panel is out (menuID 1) slides the panel back in.
                if (mySpy == false && drawSettings == false && storeActive == false && drawStats == false && drawRewards == false)
                {
                    if (Input.mousePosition.x < 733 * UI.aspectRatio.x && Input.GetMouseButtonUp(0) && menuID == 1)
                    {
                        menuID = 0;
                    }

                }

                // Tap-to-play. firstRun must already be "False", which OnGUI sets on its first
                // call, and the side panel must be closed. Input.mousePosition counts from the
                // bottom, so the area covers the lower 680 scaled units and leaves a strip at the
                // top of the screen outside it.
                if (firstRun == "False" && menuID == 0)
                {
                    {
                        if (new Rect(0 * UI.aspectRatio.x, 0 * UI.aspectRatio.y, 1280 * UI.aspectRatio.x, 680 * UI.aspectRatio.y).Contains(Input.mousePosition))
                        {
                            if (Input.GetMouseButtonDown(0))
                            {
                                touchPos = Input.mousePosition;
                            }
                            // A release within 5 pixels of the press counts as a tap; a longer
                            // movement is treated as a drag and ignored.
                            if (Input.GetMouseButtonUp(0) && Vector2.Distance(touchPos, Input.mousePosition) < 5)
                            {
                                // Hands the equipped gadget to GadgetHandler. currentGadget is
                                // replaced only when firstGadget exists and has a non-empty name.
                                GadgetHandler.firstGadget = firstGadget;

                                if (firstGadget != null && firstGadget.name != string.Empty)
                                {
                                    GadgetHandler.currentGadget = firstGadget;
                                }

                                GadgetHandler.UpdateGadgets();
                                UI.coolDownTimerOne = firstGadget.cooldownTime;

                                Notification.DismissNotification(0);
                                // Leaving the menu: from now on Update and OnGUI skip all menu
                                // code, and the static value survives into later scene loads.
                                inMenu = false;
                                LevelGeneration.testMode = false;

                                //google tracking
                                if (trackStats == true)
                                {
                                    if (GoogleAnalytics.instance)
                                    {
                                        // The control scheme is sent as a screen name, so it
                                        // appears as "Using Touch Controls = True" or "= False"
                                        // among the analytics screens.
                                        GoogleAnalytics.instance.LogScreen("Using Touch Controls = " + PlayerController2.touchControls);
                                    }
                                    if (GoogleAnalytics.instance)
                                    {
                                        GoogleAnalytics.instance.LogScreen("Playing Game");
                                    }
                                }

                                GameObject.Find("Player").GetComponent<PlayerController2>().newFemale.GetComponent<Animator>().SetBool("Running", true);
                                SoundManager.updateVolume = true;
                                if (firstGadget != null)
                                {
                                    if (PlayerPrefs.GetInt(firstGadget.name + "-GadgetRuns") > 0)
                                    {
                                        if (PlayerPrefs.GetInt(firstGadget.name + "-GadgetRuns") == 0)
                                        {
                                            PlayerPrefs.SetInt("LongRun_FirstGadget", -1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // notificationPos bounces between about -4 and 4 at 16 units per second, turning when
            // it passes either bound, so one full cycle takes about a second.
            if (moveUp == true)
            {
                notificationPos += 16 * Time.deltaTime;
                if (notificationPos > 4)
                {
                    moveUp = false;
                }
            }
            else
            {
                notificationPos -= 16 * Time.deltaTime;
                if (notificationPos < -4)
                {
                    moveUp = true;
                }
            }
        }
    }
    //GENERATE DAILY REWARD
    void GenerateReward(int combo)
    {
        // Random.Range with int arguments excludes the upper bound, so both rolls fall between 0
        // and 99. genType picks the reward kind and genRange picks its size.
        int genType = UnityEngine.Random.Range(0, 100);
        int genRange = UnityEngine.Random.Range(0, 100);

        float prize = 0;

        // Combo 0: a genType of 0..85 (86%) gives rewardTypes[0] with 25, 50 or 75. A genType of
        // 86..99 (14%) gives rewardTypes[1] with 2.5 (genRange 0..75, 76%) or 5.
        if (combo == 0)
        {
            if (genType <= 85)
            {
                // A genRange of 0..33 gives 25 (34%), 34..65 gives 50 (32%), and 66..99 gives 75
                // (34%).
                if (genRange <= 33)
                {
                    prize = 25;
                }
                if (genRange > 33 && genRange < 66)
                {
                    prize = 50;
                }
                if (genRange >= 66)
                {
                    prize = 75;
                }

                // The saved prize is the reward type text followed by the number, for example
                // rewardTypes[0] + "50". Whole float values print without a decimal part; 2.5
                // prints with one.
                PlayerPrefs.SetString("Daily_Rewards_Prize", rewardTypes[0] + prize);
            }
            if (genType > 85)
            {
                if (genRange <= 75)
                {
                    prize = 2.5f;
                }
                else
                {
                    prize = 5;
                }

                PlayerPrefs.SetString("Daily_Rewards_Prize", rewardTypes[1] + prize);
            }
        }
        // Combo 1 raises both tiers. A genType of 0..75 (76%) gives 75, 100 or 125 of
        // rewardTypes[0]; 76..99 (24%) gives 7.5 or 10 of rewardTypes[1]. Example: genType 40 with
        // genRange 70 saves rewardTypes[0] + "125".
        if (combo == 1)
        {

            if (genType <= 75)
            {
                if (genRange <= 33)
                {
                    prize = 75;
                }
                if (genRange > 33 && genRange < 66)
                {
                    prize = 100;
                }
                if (genRange >= 66)
                {
                    prize = 125;
                }

                PlayerPrefs.SetString("Daily_Rewards_Prize", rewardTypes[0] + prize);
            }

            if (genType > 75)
            {
                if (genRange <= 75)
                {
                    prize = 7.5f;
                }
                else
                {
                    prize = 10;
                }

                PlayerPrefs.SetString("Daily_Rewards_Prize", rewardTypes[1] + prize);
            }
        }

        // Any other combo value writes nothing, so this reloads the previous prize string
        // unchanged.
        rewardPrizeString = PlayerPrefs.GetString("Daily_Rewards_Prize");
    }

    /// <summary>
    /// Sends one challenge search for "Long Run" and one friends request, then sets updating so the
    /// timer in Update stops until both checked flags come back. Does nothing when no user is
    /// logged in or when a request pair is already out.
    /// </summary>
    void Tap2ConnectUpdate()
    {
        if (Tap2Connect.LoggedUser != string.Empty)
        {
            if (updating == false)
            {
                Tap2Connect.FindChallenges("Long Run");
                Tap2Connect.GetFriends();
                updating = true;
            }
        }
    }

    void LoadFromCloud()
    {
        for (int i = 0; i < gadgets.Count; i++)
        {
            // For each gadget, passes a per-user key made of Tap2ConnectUser, a dash and the local
            // key, together with the local -Gadget key. The return value is not used here.
            TapPrefs.GetInt(Tap2ConnectUser + "-" + gadgets[i].name + "-Gadget", gadgets[i].name + "-Gadget");
        }
    }

    /// <summary>
    /// Raises the GUI event.
    /// </summary>
    void OnGUI()
    {
        // MenuSkin's label style is shared. Every block below sets font, size and alignment on
        // GUI.skin.label before drawing, because those settings stay in place for whatever is
        // drawn next, including the next OnGUI call.
        if (GUI.skin != MenuSkin)
        {
            GUI.skin = MenuSkin;
        }
        if (inMenu == true)
        {
            // The first OnGUI call in the menu only flips firstRun to "False" and draws nothing;
            // Update's tap-to-play waits for that value. The PlayerPrefs key is not changed here.
            if (firstRun == "True")
            {
                firstRun = "False";
            }
            else
            {
                // The blur on Camera.main follows the My Spy flag, so Camera.main must carry a
                // BlurEffect component.
                if (mySpy == true)
                {
                    Camera.main.GetComponent<BlurEffect>().enabled = true;
                    DrawMySpy();
                }
                else
                {
                    Camera.main.GetComponent<BlurEffect>().enabled = false;
                }
                // storeID selects the screen: 0 hub, 1 gadgets, 2 upgrades, 3 utilities, 4 coins,
                // 5 abilities. The hub cards and the insufficient-funds buttons switch between
                // them.
                if (storeActive == true)
                {
                    if (storeID == 0)
                    {
                        DrawStore();
                    }
                    if (storeID == 1)
                    {
                        GadgetStore();
                    }
                    if (storeID == 2)
                    {
                        UpgradeStore();
                    }
                    if (storeID == 3)
                    {
                        UtilityStore();
                    }
                    if (storeID == 4)
                    {
                        CoinStore();
                    }
                    if (storeID == 5)
                    {
                        AbilityStore();
                    }
                    // The close icon is 72 by 71, but the invisible button is 130 by 130 and
                    // starts further left, which gives a larger touch area. The button is inactive
                    // while confirmPurchase is set.
                    GUI.DrawTexture(new Rect(1200 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 72 * UI.aspectRatio.x, 71 * UI.aspectRatio.y), store2Assets[6]);
                    if (!confirmPurchase)
                    {
                        if (GUI.Button(new Rect(1150 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 130 * UI.aspectRatio.x, 130 * UI.aspectRatio.y), string.Empty))
                        {
                            // From the hub this closes the store; from any sub-store it returns to
                            // the hub. The horizontal scroll resets in both cases, so the next
                            // screen starts at its left edge.
                            if (storeID == 0)
                            {
                                storeScroll.x = 0;
                                storeActive = false;
                            }
                            else
                            {
                                storeScroll.x = 0;
                                storeID = 0;

                            }
                        }
                    }

                    // Coin header. The "n0" format adds group separators and no decimals, so 25000
                    // shows as 25,000 in an English culture.
                    GUI.DrawTexture(new Rect(910 * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 77 * UI.aspectRatio.x, 77 * UI.aspectRatio.y), store2Assets[13]);
                    GUI.skin.label.font = menuFonts[0];
                    GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                    GUI.skin.label.fontSize = Mathf.FloorToInt(38 * UI.aspectRatio.y);
                    GUI.Label(new Rect(992 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 38 * UI.aspectRatio.y), "TAP COINS");
                    GUI.skin.label.font = menuFonts[0];
                    GUI.skin.label.fontSize = Mathf.FloorToInt(38 * UI.aspectRatio.y);
                    GUI.color = new Color32(250, 199, 86, 255);
                    GUI.Label(new Rect(992 * UI.aspectRatio.x, 49 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 45 * UI.aspectRatio.y), TapCoins.ToString("n0"));
                    GUI.color = Color.white;

                    // Banner shown while successfulPurchase is set; Update clears the flag after
                    // about a second.
                    if (successfulPurchase == true)
                    {
                        GUI.DrawTexture(new Rect(0, 326 * UI.aspectRatio.y, 1280 * UI.aspectRatio.x, 148 * UI.aspectRatio.y), store2Assets[39]);
                    }



                }

                #region Main Menu
                // Pulses the prompt's alpha between about 10 and 230 at 100 units per second. The
                // direction flips only after the value passes a bound, and the float is cast to
                // byte for the colour.
                if (alpha > 230)
                {
                    alphaDown = true;
                }
                if (alpha < 10)
                {
                    alphaDown = false;
                }
                if (alphaDown)
                {
                    alpha -= 100 * Time.deltaTime;
                }
                else
                {
                    alpha += 100 * Time.deltaTime;
                }

                // The prompt styling goes onto the shared label style, and the pulsing alpha tints
                // only this one label before the colour is reset to white.
                GUI.skin.label.font = menuFonts[2];
                GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;

                GUI.color = new Color32(255, 255, 255, (byte)alpha);

                if (menuID == 0)
                {
                    GUI.Label(new Rect(0 * UI.aspectRatio.x, 730 * UI.aspectRatio.y, 1280 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), "TAP ANYWHERE TO PLAY!");
                }
                GUI.color = Color.white;

                // Each overlay screen paints the full-screen background first, and each one's
                // close button clears only its own flag.
                if (drawCredits == true)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
                    Credits();
                }
                if (drawSettings == true)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
                    Settings();
                }
                if (drawStats == true)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
                    Stats();
                }
                if (drawHighscore == true)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
                    Highscore();
                }
                // The tab bar is drawn only when no overlay is open, so its buttons cannot be
                // pressed from inside any screen.
                if (menuID <= 1 && mySpy == false && drawSettings == false && drawRewards == false && drawStats == false && storeActive == false && drawCredits == false && drawHighscore == false)
                {
                    MenuTabBar();
                }

                #endregion Main Menu
            }
        }
    }

    void Credits()
    {
        GUI.color = Color.gray;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(1200 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 72 * UI.aspectRatio.x, 71 * UI.aspectRatio.y), store2Assets[6]);
        // Same close-button layout as the other screens: a small icon with a larger invisible hit
        // area.
        if (GUI.Button(new Rect(1150 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 130 * UI.aspectRatio.x, 130 * UI.aspectRatio.y), string.Empty))
        {
            drawCredits = false;
        }

        GUI.skin.label.font = menuFonts[2];
        GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.LowerRight;
        GUI.color = new Color32(230, 230, 230, 255);
        // ApplicationVersion is a float, so trailing zeros vanish: 1.10 shows as v1.1.
        GUI.Label(new Rect(0 * UI.aspectRatio.x, 740 * UI.aspectRatio.y, 1270 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), "v" + ApplicationVersion);

        GUI.skin.label.font = menuFonts[2];
        GUI.skin.label.fontSize = Mathf.FloorToInt(110 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.color = new Color32(230, 230, 230, 255);
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 5 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "CREDITS");

        // Headings are size 60 in a colour per role, and the names below them are size 40 in light
        // grey, laid out in two columns at x 10 and x 600.
        GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
        GUI.color = new Color32(88, 193, 241, 255);
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 125 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "PROGRAMMERS");

        GUI.color = new Color32(230, 230, 230, 255);
        GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 190 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "ALEX MORGAN");
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 235 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "SAM CARTER");

        GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
        GUI.color = new Color32(255, 68, 68, 255);
        GUI.Label(new Rect(600 * UI.aspectRatio.x, 125 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "GAME DESIGNER");

        GUI.color = new Color32(230, 230, 230, 255);
        GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
        GUI.Label(new Rect(600 * UI.aspectRatio.x, 190 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "DANA WELLS");

        GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
        GUI.color = new Color32(255, 187, 51, 255);
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 340 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "3D ARTISTS");

        GUI.color = new Color32(230, 230, 230, 255);
        GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 405 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "DANA WELLS");
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 450 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "ROBIN HALE");

        GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
        GUI.color = new Color32(153, 204, 0, 255);
        GUI.Label(new Rect(600 * UI.aspectRatio.x, 340 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "2D ARTIST");

        GUI.color = new Color32(230, 230, 230, 255);
        GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
        GUI.Label(new Rect(600 * UI.aspectRatio.x, 405 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "JORDAN PIKE");

        GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
        GUI.color = new Color32(130, 130, 130, 255);
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 650 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "SOUND AND MUSIC BY");

        GUI.color = new Color32(230, 230, 230, 255);
        GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 710 * UI.aspectRatio.y, 1200 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "http://www.freesfx.co.uk");
    }

    /// <summary>
    /// Draws the missions.
    /// </summary>
    void DrawMissions()
    {
        GUI.DrawTexture(new Rect(0, 0, 506 * UI.aspectRatio.x, 800 * UI.aspectRatio.y), challengeTextures[0]);
    }

    /// <summary>
    /// Draws the challenges.
    /// </summary>
    void DrawChallenges()
    {
        // Each challenge takes an 87-unit row, and the scroll content height is count * 87, so
        // four challenges need 348 scaled units. Row i starts at 2 + i * 87, which puts row 2 at
        // 176.
        GUI.DrawTexture(new Rect(0, 0, 506 * UI.aspectRatio.x, 800 * UI.aspectRatio.y), challengeTextures[0]);
        GUI.BeginScrollView(new Rect(0 * UI.aspectRatio.x, 80 * UI.aspectRatio.y, 502 * UI.aspectRatio.x, 720 * UI.aspectRatio.y), scrollPosition, new Rect(0, 0, 480 * UI.aspectRatio.x, Tap2Connect.challengeList.Count * 87 * UI.aspectRatio.y));
        for (int i = 0; i < Tap2Connect.challengeList.Count; i++)
        {
            // The challenge already accepted shows a confirmation line. Every other challenge
            // shows the challenger, a fixed 100 reward label and the accept and decline images.
            if (Tap2Connect.currChallenge == Tap2Connect.challengeList[i])
            {
                GUI.skin.label.fontSize = Mathf.FloorToInt(35 * UI.aspectRatio.y);
                GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                GUI.skin.label.font = menuFonts[1];
                GUI.Label(new Rect(10 * UI.aspectRatio.x, (2 + (i * 87)) * UI.aspectRatio.y, 250 * UI.aspectRatio.x, 35 * UI.aspectRatio.y), Tap2Connect.challengeList[i].challenger.ToUpper());
                GUI.color = new Color32(238, 147, 80, 255);
                GUI.skin.label.font = menuFonts[1];
                GUI.skin.label.fontSize = Mathf.FloorToInt(20 * UI.aspectRatio.y);
                GUI.Label(new Rect(10 * UI.aspectRatio.x, (30 + (i * 87)) * UI.aspectRatio.y, 250 * UI.aspectRatio.x, 35 * UI.aspectRatio.y), "CHALLENGE ACCEPTED!");
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(0 * UI.aspectRatio.x, (85 + (i * 87)) * UI.aspectRatio.y, 502 * UI.aspectRatio.x, 2 * UI.aspectRatio.y), challengeTextures[4]);
            }
            else
            {
                GUI.skin.label.fontSize = Mathf.FloorToInt(35 * UI.aspectRatio.y);
                GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                GUI.skin.label.font = menuFonts[1];
                GUI.Label(new Rect(10 * UI.aspectRatio.x, (2 + (i * 87)) * UI.aspectRatio.y, 250 * UI.aspectRatio.x, 35 * UI.aspectRatio.y), Tap2Connect.challengeList[i].challenger.ToUpper());
                GUI.color = new Color32(238, 147, 80, 255);
                GUI.skin.label.font = menuFonts[1];
                GUI.skin.label.fontSize = Mathf.FloorToInt(20 * UI.aspectRatio.y);
                GUI.Label(new Rect(10 * UI.aspectRatio.x, (30 + (i * 87)) * UI.aspectRatio.y, 250 * UI.aspectRatio.x, 35 * UI.aspectRatio.y), "HAS CHALLENGED YOU!");
                GUI.color = Color.white;
                GUI.skin.label.fontSize = Mathf.FloorToInt(30 * UI.aspectRatio.y);
                GUI.color = new Color32(252, 195, 58, 255);
                GUI.skin.label.alignment = TextAnchor.MiddleRight;
                GUI.Label(new Rect(330 * UI.aspectRatio.x, (1 + (i * 87)) * UI.aspectRatio.y, 105 * UI.aspectRatio.x, 39 * UI.aspectRatio.y), (100).ToString());
                GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(442 * UI.aspectRatio.x, (1 + (i * 87)) * UI.aspectRatio.y, 37 * UI.aspectRatio.x, 39 * UI.aspectRatio.y), challengeTextures[3]);
                GUI.DrawTexture(new Rect(0 * UI.aspectRatio.x, (85 + (i * 87)) * UI.aspectRatio.y, 502 * UI.aspectRatio.x, 2 * UI.aspectRatio.y), challengeTextures[4]);
                GUI.DrawTexture(new Rect(286 * UI.aspectRatio.x, (50 + (i * 87)) * UI.aspectRatio.y, 103 * UI.aspectRatio.x, 32 * UI.aspectRatio.y), challengeTextures[1]);
                GUI.DrawTexture(new Rect(394 * UI.aspectRatio.x, (50 + (i * 87)) * UI.aspectRatio.y, 103 * UI.aspectRatio.x, 32 * UI.aspectRatio.y), challengeTextures[2]);
            }
            // The buttons are drawn with Color.clear so only the images underneath show. They sit
            // exactly over the accept and decline images of each row.
            GUI.color = Color.clear;
            if (GUI.Button(new Rect(286 * UI.aspectRatio.x, (50 + (i * 87)) * UI.aspectRatio.y, 103 * UI.aspectRatio.x, 32 * UI.aspectRatio.y), string.Empty))
            {
                // Accepting stores the challenge, leaves the menu and builds the missions for the
                // run.
                Tap2Connect.currChallenge = Tap2Connect.challengeList[i];
                inMenu = false;
                LevelGeneration.testMode = false;
                MissionHandler.MakeMissions();
            }
            if (GUI.Button(new Rect(394 * UI.aspectRatio.x, (50 + (i * 87)) * UI.aspectRatio.y, 103 * UI.aspectRatio.x, 32 * UI.aspectRatio.y), string.Empty))
            {
                Tap2Connect.DeleteChallenge(Tap2Connect.challengeList[i]);
            }
            GUI.color = Color.white;
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Highscore this instance.
    /// </summary>
    void Highscore()
    {
        GUI.skin.label.font = menuFonts[3];
        GUI.skin.label.fontSize = Mathf.FloorToInt(140 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 1000 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "HIGHSCORES");
        GUI.DrawTexture(new Rect(1200 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 72 * UI.aspectRatio.x, 71 * UI.aspectRatio.y), store2Assets[6]);
        if (GUI.Button(new Rect(1150 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 130 * UI.aspectRatio.x, 130 * UI.aspectRatio.y), string.Empty))
        {
            drawHighscore = false;
        }

        // top10 is a public static list that this method only reads. Each entry gets a 65-unit row
        // starting at y 150, so entry 3, shown as "4.", sits at 345. The name is left-aligned and
        // the distance right-aligned across the same 1260-wide strip.
        for (int i = 0; i < top10.Count; i++)
        {
            GUI.DrawTexture(new Rect((10 + xTransition) * UI.aspectRatio.x, (150 + i * 65) * UI.aspectRatio.y, 1260 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), store2Assets[51]);
            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(50 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, (150 + i * 65) * UI.aspectRatio.y, 1000 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), (i + 1) + ". " + top10[i].name);
            GUI.skin.label.alignment = TextAnchor.MiddleRight;
            GUI.Label(new Rect((0 + xTransition) * UI.aspectRatio.x, (150 + i * 65) * UI.aspectRatio.y, 1260 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), top10[i].distance.ToString());
        }
    }

    /// <summary>
    /// Draws my spy.
    /// </summary>
    void DrawMySpy()
    {
        // The coin header matches the store's, so the balance stays visible while buying outfits.
        GUI.DrawTexture(new Rect(910 * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 77 * UI.aspectRatio.x, 77 * UI.aspectRatio.y), store2Assets[13]);
        GUI.skin.label.font = menuFonts[0];
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.skin.label.fontSize = Mathf.FloorToInt(38 * UI.aspectRatio.y);
        GUI.Label(new Rect(992 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 38 * UI.aspectRatio.y), "TAP COINS");
        GUI.skin.label.font = menuFonts[0];
        GUI.skin.label.fontSize = Mathf.FloorToInt(38 * UI.aspectRatio.y);
        GUI.color = new Color32(250, 199, 86, 255);
        GUI.Label(new Rect(992 * UI.aspectRatio.x, 49 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 45 * UI.aspectRatio.y), TapCoins.ToString("n0"));
        GUI.color = Color.white;

        // A saved name of "Skip" shows a prompt instead. Tapping the prompt deletes the key, so
        // the stored value no longer equals "Skip".
        if (PlayerPrefs.GetString("Long_Run_name") != "Skip")
        {
            GUI.Label(new Rect(10 * UI.aspectRatio.x, 745 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 45 * UI.aspectRatio.y), PlayerPrefs.GetString("Long_Run_name"));
        }
        else
        {
            GUI.Label(new Rect(10 * UI.aspectRatio.x, 745 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 45 * UI.aspectRatio.y), "Set Unique Username");
            if (GUI.Button(new Rect(10 * UI.aspectRatio.x, 745 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 45 * UI.aspectRatio.y), string.Empty))
            {
                PlayerPrefs.DeleteKey("Long_Run_name");
            }
        }



        GUI.DrawTexture(new Rect(1200 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 72 * UI.aspectRatio.x, 71 * UI.aspectRatio.y), store2Assets[6]);
        if (!confirmPurchase)
        {
            if (GUI.Button(new Rect(1150 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 130 * UI.aspectRatio.x, 130 * UI.aspectRatio.y), string.Empty))
            {
                // Closing discards any outfit preview: outfitID returns to the saved selection,
                // and UpdateOutfit re-applies it.
                mySpy = false;
                mySpySelection = -1;
                outfitID = PlayerPrefs.GetInt("LongRun_Outfit");
                UpdateOutfit();
            }
        }
        GUI.skin.label.font = menuFonts[3];
        GUI.skin.label.fontSize = Mathf.FloorToInt(140 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 800 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "MY SPY");

        // Category list with three 118-high rows at y 171, 299 and 427. Their icons use
        // gadgets[0], abilities[1] and outfits[2], so those indices must exist.
        if (mySpySelection == -1)
        {
            //******
            //Gadget Making
            GUI.DrawTexture(new Rect(10 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), store2Assets[40]);
            if (GUI.Button(new Rect(10 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), string.Empty))
            {
                mySpySelection = 0;
            }
            GUI.DrawTexture(new Rect(20 * UI.aspectRatio.x, 180 * UI.aspectRatio.y, 100 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), gadgets[0].gadgetIcon);
            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(80 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.color = new Color32(88, 193, 241, 255);
            GUI.Label(new Rect(130 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 398 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), "GADGETS");
            GUI.color = Color.white;
            //******
            GUI.DrawTexture(new Rect(10 * UI.aspectRatio.x, 299 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), store2Assets[41]);
            if (GUI.Button(new Rect(10 * UI.aspectRatio.x, 299 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), string.Empty))
            {
                mySpySelection = 1;
            }
            GUI.DrawTexture(new Rect(20 * UI.aspectRatio.x, 309 * UI.aspectRatio.y, 110 * UI.aspectRatio.x, 110 * UI.aspectRatio.y), abilities[1].abilityIcon);
            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(80 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.color = new Color32(153, 204, 0, 255);
            GUI.Label(new Rect(130 * UI.aspectRatio.x, 299 * UI.aspectRatio.y, 398 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), "ABILITIES");
            GUI.color = Color.white;
            //******
            GUI.DrawTexture(new Rect(10 * UI.aspectRatio.x, 427 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), store2Assets[42]);
            if (GUI.Button(new Rect(10 * UI.aspectRatio.x, 427 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), string.Empty))
            {
                mySpySelection = 2;
            }
            GUI.DrawTexture(new Rect(20 * UI.aspectRatio.x, 440 * UI.aspectRatio.y, 95 * UI.aspectRatio.x, 95 * UI.aspectRatio.y), outfits[2].icon);
            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(80 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.color = new Color32(255, 187, 51, 255);
            GUI.Label(new Rect(130 * UI.aspectRatio.x, 427 * UI.aspectRatio.y, 398 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), "OUTFITS");
            GUI.color = Color.white;
        }

        // Inside a category, the header row becomes a back button, and the list starts at y 299
        // with one 137-unit row per item.
        if (mySpySelection == 0)
        {
            GUI.DrawTexture(new Rect(10 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), store2Assets[40]);
            if (GUI.Button(new Rect(10 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), string.Empty))
            {
                mySpySelection = -1;
            }
            GUI.DrawTexture(new Rect(25 * UI.aspectRatio.x, 192 * UI.aspectRatio.y, 76 * UI.aspectRatio.x, 75 * UI.aspectRatio.y), store2Assets[45]);

            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(80 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.color = new Color32(88, 193, 241, 255);
            GUI.Label(new Rect(130 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 398 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), "GADGETS");
            GUI.color = Color.white;

            // The view and the content both start at y 299, so the content rectangle carries the
            // same offset. mySpyView is clamped to 0..50 in Update.
            GUI.BeginScrollView(new Rect(0, 299 * UI.aspectRatio.y, 550 * UI.aspectRatio.x, 501 * UI.aspectRatio.y), mySpyView, new Rect(0, 299 * UI.aspectRatio.y, 520 * UI.aspectRatio.x, gadgets.Count * 137 * UI.aspectRatio.y));
            for (int i = 0; i < gadgets.Count; i++)
            {
                // Owned gadgets get the highlighted frame when equipped, plus a button to equip
                // them; gadgets not owned get only the locked frame.
                if (gadgets[i].gadgetPurchased == true)
                {
                    if (firstGadget == gadgets[i])
                    {
                        GUI.DrawTexture(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), store2Assets[41]);

                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), store2Assets[47]);
                    }
                    if (!scrolling)
                    {
                        if (GUI.Button(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), string.Empty))
                        {
                            // Equipping saves the index in LongRun_FirstGadget, which Start reads
                            // back, and refreshes the 3D model.
                            firstGadget = gadgets[i];
                            PlayerPrefs.SetInt("LongRun_FirstGadget", i);
                            UpdateVisualGadgets();
                        }
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), store2Assets[46]);
                }
                GUI.DrawTexture(new Rect(50 * UI.aspectRatio.x, (309 + (i * 137)) * UI.aspectRatio.y, 100 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), gadgets[i].gadgetIcon);
                GUI.skin.label.font = menuFonts[3];
                GUI.skin.label.fontSize = Mathf.FloorToInt(50 * UI.aspectRatio.y);
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.Label(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), gadgets[i].name.ToUpper());
            }
            GUI.EndScrollView();


        }
        if (mySpySelection == 1)
        {
            GUI.DrawTexture(new Rect(10 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), store2Assets[41]);
            if (GUI.Button(new Rect(10 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), string.Empty))
            {
                mySpySelection = -1;
            }
            GUI.DrawTexture(new Rect(25 * UI.aspectRatio.x, 192 * UI.aspectRatio.y, 76 * UI.aspectRatio.x, 75 * UI.aspectRatio.y), store2Assets[45]);

            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(80 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.color = new Color32(153, 204, 0, 255);
            GUI.Label(new Rect(130 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 398 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), "ABILITIES");
            GUI.color = Color.white;

            GUI.BeginScrollView(new Rect(0, 299 * UI.aspectRatio.y, 550 * UI.aspectRatio.x, 501 * UI.aspectRatio.y), mySpyView, new Rect(0, 299 * UI.aspectRatio.y, 520 * UI.aspectRatio.x, abilities.Count * 137 * UI.aspectRatio.y));
            for (int i = 0; i < abilities.Count; i++)
            {
                if (abilities[i].purchased == true)
                {
                    if (ability == abilities[i])
                    {
                        GUI.DrawTexture(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), store2Assets[41]);

                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), store2Assets[47]);
                    }
                    if (!scrolling)
                    {
                        if (GUI.Button(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), string.Empty))
                        {
                            // Abilities save their index in LongRun_Ability; no model changes when
                            // an ability is chosen.
                            ability = abilities[i];
                            PlayerPrefs.SetInt("LongRun_Ability", i);
                        }
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), store2Assets[46]);
                }
                // The icon is optional; a missing one leaves the row with just its frame and name.
                if (abilities[i].abilityIcon != null)
                {
                    GUI.DrawTexture(new Rect(50 * UI.aspectRatio.x, (309 + (i * 137)) * UI.aspectRatio.y, 100 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), abilities[i].abilityIcon);
                }
                GUI.skin.label.font = menuFonts[3];
                GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.Label(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), abilities[i].name.ToUpper());
            }
            GUI.EndScrollView();
        }
        if (mySpySelection == 2)
        {
            GUI.DrawTexture(new Rect(10 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), store2Assets[42]);
            if (GUI.Button(new Rect(10 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 538 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), string.Empty))
            {
                mySpySelection = -1;
                // Going back from the outfit list also drops any preview.
                outfitID = PlayerPrefs.GetInt("LongRun_Outfit");
                UpdateOutfit();
            }
            GUI.DrawTexture(new Rect(25 * UI.aspectRatio.x, 192 * UI.aspectRatio.y, 76 * UI.aspectRatio.x, 75 * UI.aspectRatio.y), store2Assets[45]);

            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(80 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.color = new Color32(255, 187, 51, 255);
            GUI.Label(new Rect(130 * UI.aspectRatio.x, 171 * UI.aspectRatio.y, 398 * UI.aspectRatio.x, 118 * UI.aspectRatio.y), "OUTFITS");
            GUI.color = Color.white;
            // When the previewed outfit is not owned, its full cost is shown, and if TapCoins
            // covers it, a buy button appears. storePercentage is not applied to outfits.
            if (outfits[outfitID].purchased == false)
            {
                GUI.DrawTexture(new Rect(957 * UI.aspectRatio.x, 682 * UI.aspectRatio.y, 40 * UI.aspectRatio.x, 40 * UI.aspectRatio.y), store2Assets[13]);
                GUI.skin.label.font = menuFonts[1];
                GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
                GUI.color = new Color32(255, 187, 51, 255);
                GUI.Label(new Rect(1000 * UI.aspectRatio.x, 674 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), outfits[outfitID].cost.ToString("n0"));
                GUI.color = Color.white;
                // Affordable means TapCoins - cost >= 0, so 1,500 coins buy a 1,000 outfit and
                // leave 500.
                if (TapCoins - outfits[outfitID].cost >= 0)
                {
                    GUI.DrawTexture(new Rect(957 * UI.aspectRatio.x, 732 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[2]);
                    if (GUI.Button(new Rect(957 * UI.aspectRatio.x, 732 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), string.Empty))
                    {
                        // Buying spends the coins, saves the new balance and selection, and stores
                        // the lowercase "true" ownership flag that Start reads. The banner flag
                        // starts the one-second message.
                        TapCoins -= outfits[outfitID].cost;
                        ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_3", outfits[outfitID].cost, (bool success) => { });
                        PlayerPrefs.SetInt("Long_Run_TapCoins", TapCoins);
                        PlayerPrefs.SetInt("LongRun_Outfit", outfitID);
                        outfits[outfitID].purchased = true;
                        PlayerPrefs.SetString(outfits[outfitID].name, "true");
                        UpdateOutfit();
                        successfulPurchase = true;

                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(957 * UI.aspectRatio.x, 732 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[3]);
                }
            }
            GUI.BeginScrollView(new Rect(0, 299 * UI.aspectRatio.y, 550 * UI.aspectRatio.x, 501 * UI.aspectRatio.y), mySpyView, new Rect(0, 299 * UI.aspectRatio.y, 520 * UI.aspectRatio.x, outfits.Count * 137 * UI.aspectRatio.y));
            for (int i = 0; i < outfits.Count; i++)
            {
                if (outfits[i].purchased == true)
                {
                    if (outfitID == i)
                    {
                        GUI.DrawTexture(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), store2Assets[41]);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), store2Assets[47]);
                    }
                    // Owned outfits are equipped and saved on tap. Unowned outfits are only
                    // previewed: outfitID changes and the skin is applied, but nothing is written
                    // until the buy button is used.
                    if (!scrolling)
                    {
                        if (GUI.Button(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), string.Empty))
                        {
                            outfitID = i;
                            PlayerPrefs.SetInt("LongRun_Outfit", i);
                            UpdateOutfit();
                        }
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), store2Assets[46]);
                    if (!scrolling)
                    {
                        if (GUI.Button(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), string.Empty))
                        {
                            outfitID = i;
                            UpdateOutfit();
                        }
                    }
                }
                // Outfit icons are optional, as with abilities; a missing icon leaves the slot
                // empty.
                if (outfits[i].icon != null)
                {
                    GUI.DrawTexture(new Rect(50 * UI.aspectRatio.x, (309 + (i * 137)) * UI.aspectRatio.y, 100 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), outfits[i].icon);
                }
                GUI.skin.label.font = menuFonts[3];
                GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.Label(new Rect(30 * UI.aspectRatio.x, (299 + (i * 137)) * UI.aspectRatio.y, 498 * UI.aspectRatio.x, 127 * UI.aspectRatio.y), outfits[i].name.ToUpper());
            }
            GUI.EndScrollView();
        }


        if (successfulPurchase == true)
        {
            GUI.DrawTexture(new Rect(0, 326 * UI.aspectRatio.y, 1280 * UI.aspectRatio.x, 148 * UI.aspectRatio.y), store2Assets[39]);
        }
    }

    /// <summary>
    /// Settings this instance.
    /// </summary>
    void Settings()
    {
        // The close button follows the shared layout and is inactive while confirmPurchase is set.
        GUI.DrawTexture(new Rect(1200 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 72 * UI.aspectRatio.x, 71 * UI.aspectRatio.y), store2Assets[6]);
        if (!confirmPurchase)
        {
            if (GUI.Button(new Rect(1150 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 130 * UI.aspectRatio.x, 130 * UI.aspectRatio.y), string.Empty))
            {
                drawSettings = false;
            }
        }

        GUI.skin.label.font = menuFonts[3];
        GUI.skin.label.fontSize = Mathf.FloorToInt(140 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 800 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "SETTINGS");
        GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 175 * UI.aspectRatio.y, 800 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "MUSIC VOLUME");
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 270 * UI.aspectRatio.y, 800 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "EFFECTS VOLUME");
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 365 * UI.aspectRatio.y, 800 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "CONTROLS");
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 460 * UI.aspectRatio.y, 800 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "TUTORIALS");
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 555 * UI.aspectRatio.y, 800 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "STAT TRACKING");


        // Invisible hit areas come first, then the images: the selected option gets
        // store2Assets[28] and the other gets [27]. The Controls pref stores 1 for touch and 0 for
        // buttons.
        if (GUI.Button(new Rect((550 + xTransition) * UI.aspectRatio.x, 405 * UI.aspectRatio.y, 240 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), string.Empty))
        {
            PlayerPrefs.SetInt("Controls", 1);
            PlayerController2.touchControls = true;
        }
        if (GUI.Button(new Rect((810 + xTransition) * UI.aspectRatio.x, 405 * UI.aspectRatio.y, 240 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), string.Empty))
        {
            PlayerPrefs.SetInt("Controls", 0);
            PlayerController2.touchControls = false;
        }
        if (PlayerController2.touchControls)
        {
            GUI.DrawTexture(new Rect((550 + xTransition) * UI.aspectRatio.x, 405 * UI.aspectRatio.y, 240 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), store2Assets[28]);
            GUI.DrawTexture(new Rect((810 + xTransition) * UI.aspectRatio.x, 405 * UI.aspectRatio.y, 240 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), store2Assets[27]);
        }
        else
        {
            GUI.DrawTexture(new Rect((810 + xTransition) * UI.aspectRatio.x, 405 * UI.aspectRatio.y, 240 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), store2Assets[28]);
            GUI.DrawTexture(new Rect((550 + xTransition) * UI.aspectRatio.x, 405 * UI.aspectRatio.y, 240 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), store2Assets[27]);
        }
        // Toggles are stored as 0 or 1 through Convert.ToInt32, and the same number picks the
        // image: off shows store2Assets[29] and on shows [30].
        if (GUI.Button(new Rect((550 + xTransition) * UI.aspectRatio.x, 500 * UI.aspectRatio.y, 60 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), string.Empty))
        {
            TutorialSystem.tutorialsActive = !TutorialSystem.tutorialsActive;
            PlayerPrefs.SetInt("Tutorials", Convert.ToInt32(TutorialSystem.tutorialsActive));
        }
        GUI.DrawTexture(new Rect((550 + xTransition) * UI.aspectRatio.x, 500 * UI.aspectRatio.y, 60 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), store2Assets[Convert.ToInt32(TutorialSystem.tutorialsActive) + 29]);

        // Stat tracking uses the same toggle pattern and writes the StatTracking key that Start
        // reads; every trackStats check follows the change at once.
        if (GUI.Button(new Rect((550 + xTransition) * UI.aspectRatio.x, 595 * UI.aspectRatio.y, 60 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), string.Empty))
        {
            trackStats = !trackStats;
            PlayerPrefs.SetInt("StatTracking", Convert.ToInt32(trackStats));
        }
        GUI.DrawTexture(new Rect((550 + xTransition) * UI.aspectRatio.x, 595 * UI.aspectRatio.y, 60 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), store2Assets[Convert.ToInt32(trackStats) + 29]);

        GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
        GUI.skin.label.font = menuFonts[2];
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label(new Rect((550 + xTransition) * UI.aspectRatio.x, 405 * UI.aspectRatio.y, 240 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), "TOUCH");
        GUI.Label(new Rect((810 + xTransition) * UI.aspectRatio.x, 405 * UI.aspectRatio.y, 240 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), "BUTTON");

        GUI.skin.label.font = menuFonts[3];
        // Slider heights and thumb size are set on the shared skin, so every horizontal slider
        // drawn afterwards uses them too.
        GUI.skin.horizontalSlider.fixedHeight = 60 * UI.aspectRatio.y;
        GUI.skin.horizontalSliderThumb.fixedHeight = 60 * UI.aspectRatio.y;
        GUI.skin.horizontalSliderThumb.fixedWidth = 5 * UI.aspectRatio.x;
        // The sliders read their values from PlayerPrefs and write the results back on every call,
        // so PlayerPrefs is the only place the volumes are kept; the range is 0 to 1.
        float effectsChange = GUI.HorizontalSlider(new Rect((550 + xTransition) * UI.aspectRatio.x, 310 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), PlayerPrefs.GetFloat("Effects Volume"), 0, 1);
        float musicChange = GUI.HorizontalSlider(new Rect((550 + xTransition) * UI.aspectRatio.x, 215 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), PlayerPrefs.GetFloat("Music Volume"), 0, 1);
        PlayerPrefs.SetFloat("Music Volume", musicChange);
        PlayerPrefs.SetFloat("Effects Volume", effectsChange);
        // The fill width is volume * 500 units, and the label shows the floored percentage: 0.456
        // draws a 228-unit bar labelled 45%.
        GUI.DrawTexture(new Rect((550 + xTransition) * UI.aspectRatio.x, 215 * UI.aspectRatio.y, PlayerPrefs.GetFloat("Music Volume") * 500 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), store2Assets[24]);
        GUI.DrawTexture(new Rect((550 + xTransition) * UI.aspectRatio.x, 310 * UI.aspectRatio.y, PlayerPrefs.GetFloat("Effects Volume") * 500 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), store2Assets[24]);

        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label(new Rect((550 + xTransition) * UI.aspectRatio.x, 310 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), Mathf.FloorToInt(PlayerPrefs.GetFloat("Effects Volume") * 100).ToString() + "%");
        GUI.Label(new Rect((550 + xTransition) * UI.aspectRatio.x, 215 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), Mathf.FloorToInt(PlayerPrefs.GetFloat("Music Volume") * 100).ToString() + "%");

        if (SoundManager.updateVolume == false)
        {
            SoundManager.updateVolume = true;
        }
    }

    /// <summary>
    /// Stats this instance.
    /// </summary>
    void Stats()
    {
        // Names and values are built as parallel newline lists and drawn as two overlapping
        // labels: names left-aligned, values right-aligned. Line n of a names string pairs with
        // line n of the matching value string, so a new stat needs a line at the same position in
        // both.
        string myStats1 = "Total Distance Run\nHighest Distance Run\nTotal Coins Collected\nMost Coins Collected\n";
        string myStats2 = "Coins Collected By Bot \nGuards killed \nGuards Tasered\nGuards Shot\nGuards Beaten\nGuards Killed by Bot\nCameras Shot\nCameras Destroyed by Bot\nLasers Shot\nLasers Destroyed by Bot" +
            "\nClones Created \nClones Killed by Laser\nGuards Distracted by Clones\nStealth Suit Used \nCameras Stealthed Past\nGuards Stealthed Past\nTimes Changed Gravity\n" +
            "Distance Run on Roof\nCoins Collected on Roof\nMissiles Destroyed by Bot\n";
        string myStats3 = "Killed by Guards\nKilled by Lasers\nKilled by Blockers\nKilled by Missiles\nTimes Revived\n";

        // Only the two distance values get an "M" suffix; all the others are bare counts.
        string inputStats1 = //Converts the saved stat information with an established letter convention of:
            Statistics.overallDistance.num + "M" + "\n" //M = Meters
            + Statistics.highestRun.num + "M" + "\n"
            + Statistics.coinsCollected.num + "\n"
            + Statistics.highestCoins.num + "\n";
        string inputStats2 = //Converts the saved stat information with an established letter convention of:
            Statistics.botCoins.num + "\n"
            + Statistics.guardsKilled.num + "\n"
            + Statistics.guardsTasered.num + "\n"
            + Statistics.guardsShot.num + "\n"
            + Statistics.guardsBeaten.num + "\n"
            + Statistics.botGuards.num + "\n"
            + Statistics.camerasShot.num + "\n"
            + Statistics.botCameras.num + "\n"
            + Statistics.lasersShot.num + "\n"
            + Statistics.botLasers.num + "\n"
            + Statistics.totalClones.num + "\n"
            + Statistics.clonesLasered.num + "\n"
            + Statistics.guardsDistracted.num + "\n"
            + Statistics.totalStealths.num + "\n"
            + Statistics.camerasStealthed.num + "\n"
            + Statistics.guardsStealthed.num + "\n"
            + Statistics.gravityTotal.num + "\n"
            + Statistics.roofDistance.num + "\n"
            + Statistics.roofCoinsCollected.num + "\n"
            + Statistics.botMissiles.num + "\n"
            ;
        string inputStats3 = //Converts the saved stat information with an established letter convention of:
            Statistics.beatenDown.num + "\n"
            + Statistics.fried.num + "\n"
            + Statistics.splatted.num + "\n"
            + Statistics.blownUp.num + "\n"
            + Statistics.revives.num + "\n";

        GUI.DrawTexture(new Rect(1200 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 72 * UI.aspectRatio.x, 71 * UI.aspectRatio.y), store2Assets[6]);
        if (!confirmPurchase)
        {
            if (GUI.Button(new Rect(1150 * UI.aspectRatio.x, 8 * UI.aspectRatio.y, 130 * UI.aspectRatio.x, 130 * UI.aspectRatio.y), string.Empty))
            {
                drawStats = false;
            }
        }
        GUI.skin.label.font = menuFonts[3];
        GUI.skin.label.fontSize = Mathf.FloorToInt(110 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 800 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "STATISTICS");

        // The content is 2150 scaled units tall, while Update limits storeScroll.y to 1500. The
        // sections start at 0, 380 and 1700, with their lists at 120, 500 and 1820.
        GUI.BeginScrollView(new Rect(0, 130 * UI.aspectRatio.y, Screen.width - 0 * UI.aspectRatio.x, Screen.height - 130 * UI.aspectRatio.y), storeScroll, new Rect(0, 0, Screen.width - 50 * UI.aspectRatio.x, 2150 * UI.aspectRatio.y));

        GUI.color = new Color32(255, 187, 51, 255);
        GUI.DrawTexture(new Rect(0 + xTransition, 0, Screen.width, 115 * UI.aspectRatio.y), store2Assets[26]);
        GUI.color = Color.white;
        GUI.skin.label.font = menuFonts[1];
        GUI.skin.label.fontSize = Mathf.FloorToInt(90 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label(new Rect((0 + xTransition) * UI.aspectRatio.x, 0 * UI.aspectRatio.y, 1280 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "PERSONAL BEST");
        GUI.skin.label.fontSize = Mathf.FloorToInt(50 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.skin.label.font = menuFonts[2];
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 120 * UI.aspectRatio.y, 1260 * UI.aspectRatio.x, Screen.height * 2 - 100 * UI.aspectRatio.y), myStats1);
        GUI.skin.label.alignment = TextAnchor.UpperRight;
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 120 * UI.aspectRatio.y, 1240 * UI.aspectRatio.x, Screen.height * 2 - 100 * UI.aspectRatio.y), inputStats1);

        GUI.color = new Color32(87, 194, 244, 255);
        GUI.DrawTexture(new Rect(0 + xTransition, 380 * UI.aspectRatio.y, Screen.width, 115 * UI.aspectRatio.y), store2Assets[26]);
        GUI.color = Color.white;
        GUI.skin.label.font = menuFonts[1];
        GUI.skin.label.fontSize = Mathf.FloorToInt(90 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label(new Rect((0 + xTransition) * UI.aspectRatio.x, 380 * UI.aspectRatio.y, 1280 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "GADGETS");
        GUI.color = Color.white;
        GUI.skin.label.fontSize = Mathf.FloorToInt(50 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.skin.label.font = menuFonts[2];
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 500 * UI.aspectRatio.y, 1260 * UI.aspectRatio.x, Screen.height * 2 - 100 * UI.aspectRatio.y), myStats2);
        GUI.skin.label.alignment = TextAnchor.UpperRight;
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 500 * UI.aspectRatio.y, 1240 * UI.aspectRatio.x, Screen.height * 2 - 100 * UI.aspectRatio.y), inputStats2);

        GUI.color = new Color32(221, 51, 51, 255);
        GUI.DrawTexture(new Rect(0 + xTransition, 1700 * UI.aspectRatio.y, Screen.width, 115 * UI.aspectRatio.y), store2Assets[26]);
        GUI.color = Color.white;
        GUI.skin.label.font = menuFonts[1];
        GUI.skin.label.fontSize = Mathf.FloorToInt(90 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label(new Rect((0 + xTransition) * UI.aspectRatio.x, 1700 * UI.aspectRatio.y, 1280 * UI.aspectRatio.x, 115 * UI.aspectRatio.y), "DEATHS");
        GUI.color = Color.white;
        GUI.skin.label.fontSize = Mathf.FloorToInt(50 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.skin.label.font = menuFonts[2];
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 1820 * UI.aspectRatio.y, 1260 * UI.aspectRatio.x, Screen.height * 2 - 100 * UI.aspectRatio.y), myStats3);
        GUI.skin.label.alignment = TextAnchor.UpperRight;
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 1820 * UI.aspectRatio.y, 1240 * UI.aspectRatio.x, Screen.height * 2 - 100 * UI.aspectRatio.y), inputStats3);

        GUI.EndScrollView();
    }

    /// <summary>
    /// Draws the store.
    /// </summary>
    void DrawStore()
    {
        // Hub with five 343-wide cards, 359 units apart at x 23, 382, 741, 1100 and 1459; the
        // 1824-unit content width leaves room for the last card.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
        if (storeID == 0)
        {
            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.skin.label.fontSize = Mathf.FloorToInt(140 * UI.aspectRatio.y);
            GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 500 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "STORE");


            //Gadget
            GUI.BeginScrollView(new Rect(0 + xTransition, 0, Screen.width, Screen.height), storeScroll, new Rect(0, 0, 1824 * UI.aspectRatio.x, 700 * UI.aspectRatio.y));
            GUI.DrawTexture(new Rect((23 + xTransition) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 507 * UI.aspectRatio.y), store2Assets[8]);
            GUI.DrawTexture(new Rect((50 + xTransition) * UI.aspectRatio.x, 350 * UI.aspectRatio.y, 283 * UI.aspectRatio.x, 192 * UI.aspectRatio.y), store2Assets[10]);
            if (!scrolling)
            {
                // Each card button is skipped while a drag is in progress. A tap sets the
                // sub-store and resets the scroll to its start.
                if (GUI.Button(new Rect(23 * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 507 * UI.aspectRatio.y), string.Empty))
                {
                    if (trackStats == true)
                    {
                        if (GoogleAnalytics.instance)
                        {
                            GoogleAnalytics.instance.LogScreen("Gadget Store");
                        }
                    }
                    storeID = 1;
                    storeScroll = new Vector2(0, 0);
                }
            }
            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
            GUI.color = new Color32(230, 230, 230, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((23 + xTransition) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), "GADGETS");
            GUI.skin.label.font = menuFonts[1];
            GUI.color = new Color32(88, 193, 241, 255);
            GUI.skin.label.fontSize = Mathf.FloorToInt(50 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            // Owned count against the total, taken from CalculateGadgetsOwned in Update.
            GUI.Label(new Rect((23 + xTransition) * UI.aspectRatio.x, 655 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), numberGadgetsOwned + "/" + gadgets.Count);
            GUI.color = Color.white;
            //Upgrades
            GUI.DrawTexture(new Rect((382 + xTransition) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 507 * UI.aspectRatio.y), store2Assets[8]);
            GUI.DrawTexture(new Rect((412 + xTransition) * UI.aspectRatio.x, 310 * UI.aspectRatio.y, 286 * UI.aspectRatio.x, 233 * UI.aspectRatio.y), store2Assets[11]);
            if (!scrolling)
            {
                if (GUI.Button(new Rect(382 * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 507 * UI.aspectRatio.y), string.Empty))
                {
                    if (trackStats == true)
                    {
                        if (GoogleAnalytics.instance)
                        {
                            GoogleAnalytics.instance.LogScreen("Upgrade Store");
                        }
                    }
                    storeID = 2;
                    storeScroll = new Vector2(0, 0);
                }
            }
            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
            GUI.color = new Color32(230, 230, 230, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((382 + xTransition) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), "UPGRADES");
            GUI.skin.label.font = menuFonts[1];
            GUI.color = new Color32(255, 187, 51, 255);
            GUI.skin.label.fontSize = Mathf.FloorToInt(50 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            // This label assumes five upgrades per gadget, matching the five level markers in
            // UpgradeStore. With four gadgets it reads n/20, the same total that Update checks.
            GUI.Label(new Rect((382 + xTransition) * UI.aspectRatio.x, 655 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), numberUpgradesOwned + "/" + (gadgets.Count * 5));
            GUI.color = Color.white;
            //Abilities
            GUI.DrawTexture(new Rect((741 + xTransition) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 507 * UI.aspectRatio.y), store2Assets[8]);
            GUI.DrawTexture(new Rect((775.5f + xTransition) * UI.aspectRatio.x, 330 * UI.aspectRatio.y, 274 * UI.aspectRatio.x, 227 * UI.aspectRatio.y), store2Assets[38]);
            if (!scrolling)
            {
                // This card leads to storeID 5, the ability list.
                if (GUI.Button(new Rect(741 * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 507 * UI.aspectRatio.y), string.Empty))
                {
                    if (trackStats == true)
                    {
                        if (GoogleAnalytics.instance)
                        {
                            GoogleAnalytics.instance.LogScreen("Utility Store");
                        }
                    }
                    storeID = 5;
                    storeScroll = new Vector2(0, 0);
                }
            }
            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
            GUI.color = new Color32(230, 230, 230, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((741 + xTransition) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), "ABILITIES");
            GUI.color = Color.white;
            GUI.skin.label.font = menuFonts[1];
            GUI.color = new Color32(153, 204, 0, 255);
            GUI.skin.label.fontSize = Mathf.FloorToInt(50 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((741 + xTransition) * UI.aspectRatio.x, 655 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), numberAbilitiesOwned + "/" + abilities.Count);
            GUI.color = Color.white;
            //Utilities
            GUI.DrawTexture(new Rect((1100 + xTransition) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 507 * UI.aspectRatio.y), store2Assets[9]);
            GUI.DrawTexture(new Rect((1146.5f + xTransition) * UI.aspectRatio.x, 330 * UI.aspectRatio.y, 264 * UI.aspectRatio.x, 211 * UI.aspectRatio.y), store2Assets[12]);
            if (!scrolling)
            {
                // The utilities card leads to storeID 3.
                if (GUI.Button(new Rect(1100 * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 507 * UI.aspectRatio.y), string.Empty))
                {
                    if (trackStats == true)
                    {
                        if (GoogleAnalytics.instance)
                        {
                            GoogleAnalytics.instance.LogScreen("Coin Store");
                        }
                    }
                    storeID = 3;
                    storeScroll = new Vector2(0, 0);
                }
            }
            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
            GUI.color = new Color32(230, 230, 230, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((1100 + xTransition) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), "UTILITIES");
            GUI.color = Color.white;
            //Coins
            GUI.DrawTexture(new Rect((1459 + xTransition) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 507 * UI.aspectRatio.y), store2Assets[9]);
            GUI.DrawTexture(new Rect((1505.5f + xTransition) * UI.aspectRatio.x, 320 * UI.aspectRatio.y, 250 * UI.aspectRatio.x, 250 * UI.aspectRatio.y), store2Assets[13]);
            if (!scrolling)
            {
                // The coins card leads to storeID 4, which the insufficient-funds buttons also
                // open.
                if (GUI.Button(new Rect(1459 * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 507 * UI.aspectRatio.y), string.Empty))
                {
                    if (trackStats == true)
                    {
                        if (GoogleAnalytics.instance)
                        {
                            GoogleAnalytics.instance.LogScreen("Utilities Store");
                        }
                    }
                    storeID = 4;
                    storeScroll = new Vector2(0, 0);
                }
            }
            GUI.skin.label.font = menuFonts[3];
            GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
            GUI.color = new Color32(230, 230, 230, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((1459 + xTransition) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), "COINS");
            GUI.color = Color.white;
            GUI.EndScrollView();
        }
    }

    /// <summary>
    /// Upgrades the store.
    /// </summary>
    void UpgradeStore()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
        GUI.skin.label.font = menuFonts[3];
        GUI.skin.label.fontSize = Mathf.FloorToInt(140 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 800 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "UPGRADES");
        // One 343-wide card per gadget, 363 units apart: card i starts at 23 + 363 * i, so card 2
        // starts at 749. The content width is 23 + 363 * count.
        GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), storeScroll, new Rect(0, 0, (23 + (363 * gadgets.Count)) * UI.aspectRatio.x, 700 * UI.aspectRatio.y));
        for (int i = 0; i < gadgets.Count; i++)
        {
            GUI.DrawTexture(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), store2Assets[19]);
            GUI.skin.label.font = menuFonts[1];
            GUI.skin.label.fontSize = Mathf.FloorToInt(50 * UI.aspectRatio.y);
            GUI.color = new Color32(255, 187, 51, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 208 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), gadgets[i].name.ToUpper());
            GUI.color = new Color32(230, 230, 230, 255);
            GUI.DrawTexture(new Rect((60 + (363 * i)) * UI.aspectRatio.x, 270 * UI.aspectRatio.y, 256 * UI.aspectRatio.x, 256 * UI.aspectRatio.y), gadgets[i].gadgetIcon);
            GUI.color = Color.white;
            // Unowned gadgets show their description. Owned ones below their maximum level show
            // the next upgrade's description and raw cost.
            if (gadgets[i].gadgetPurchased == false)
            {
                GUI.skin.label.font = menuFonts[2];
                GUI.color = new Color32(230, 230, 230, 255);
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.skin.label.fontSize = Mathf.FloorToInt(20 * UI.aspectRatio.y);
                GUI.Label(new Rect((33 + (363 * i)) * UI.aspectRatio.x, 500 * UI.aspectRatio.y, 328 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), gadgets[i].description.ToUpper());
                GUI.color = Color.white;
            }
            else
            {
                if (gadgets[i].upgradeLevel < gadgets[i].upgrades.Count)
                {
                    GUI.skin.label.font = menuFonts[2];
                    GUI.color = new Color32(230, 230, 230, 255);
                    GUI.skin.label.fontSize = Mathf.FloorToInt(20 * UI.aspectRatio.y);
                    GUI.Label(new Rect((33 + (363 * i)) * UI.aspectRatio.x, 500 * UI.aspectRatio.y, 328 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), gadgets[i].upgrades[gadgets[i].upgradeLevel].description.ToUpper());
                    GUI.skin.label.fontSize = Mathf.FloorToInt(25 * UI.aspectRatio.y);
                    GUI.skin.label.alignment = TextAnchor.UpperLeft;
                    GUI.color = Color.white;
                    GUI.DrawTexture(new Rect((135 + (363 * i)) * UI.aspectRatio.x, 635 * UI.aspectRatio.y, 40 * UI.aspectRatio.x, 40 * UI.aspectRatio.y), store2Assets[13]);
                    GUI.skin.label.alignment = TextAnchor.UpperLeft;
                    // The shown cost is the raw upgrade cost; the check and the charge below use
                    // floor(cost * storePercentage).
                    GUI.Label(new Rect((180 + (363 * i)) * UI.aspectRatio.x, 640 * UI.aspectRatio.y, 328 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), gadgets[i].upgrades[gadgets[i].upgradeLevel].cost.ToString());
                }
            }
            if (gadgets[i].gadgetPurchased == true)
            {
                if (gadgets[i].upgradeLevel < gadgets[i].upgrades.Count)
                {
                    GUI.DrawTexture(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 590 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 40 * UI.aspectRatio.y), store2Assets[16]);
                    // A cost of 750 with storePercentage 1 needs at least 750 coins. With only
                    // 700, the card instead offers a button to the coin store.
                    if (TapCoins - Mathf.FloorToInt(gadgets[i].upgrades[gadgets[i].upgradeLevel].cost * storePercentage) >= 0)
                    {
                        GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[5]);
                        if (!confirmPurchase && !scrolling)
                        {
                            // Tapping the card buys the next level at once. The order is: spend
                            // coins, report achievements, sync coins to Tap2Connect, save the
                            // balance, raise the level, save level + 1, then copy the new level's
                            // values from upgrades[level - 1]. Example: level 2 becomes 3, the
                            // pref holds 4 and the stats come from upgrades[2].
                            if (GUI.Button(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), string.Empty))
                            {
                                if (trackStats == true)
                                {
                                    if (GoogleAnalytics.instance)
                                    {
                                        GoogleAnalytics.instance.LogScreen("Confirm Purchase");
                                    }
                                }
                                purchaseID = i;
                                successfulPurchase = true;
                                previousMenu = 2;
                                TapCoins -= Mathf.FloorToInt(gadgets[purchaseID].upgrades[gadgets[purchaseID].upgradeLevel].cost * storePercentage);
                                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_4", 100.0f, (bool success) => { });
                                if (!Application.isEditor)
                                {
                                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_2", 1, (bool success) => { });
                                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_3", Mathf.FloorToInt(gadgets[purchaseID].upgrades[gadgets[purchaseID].upgradeLevel].cost * storePercentage), (bool success) => { });
                                }
                                Tap2Connect.SetTapCoins();
                                PlayerPrefs.SetInt("Long_Run_TapCoins", TapCoins);
                                gadgets[purchaseID].upgradeLevel += 1;
                                PlayerPrefs.SetInt(gadgets[purchaseID].name + "-Gadget", 1 + gadgets[purchaseID].upgradeLevel);
                                gadgets[purchaseID].distance = gadgets[purchaseID].upgrades[gadgets[purchaseID].upgradeLevel - 1].distanceChange;
                                gadgets[purchaseID].cooldownTime = gadgets[purchaseID].upgrades[gadgets[purchaseID].upgradeLevel - 1].cooldownChange;
                                gadgets[purchaseID].useTime = gadgets[purchaseID].upgrades[gadgets[purchaseID].upgradeLevel - 1].useTimeChange;
                                confirmPurchase = false;
                                // purchaseID returns to -1, so no card stays selected for the
                                // gadget and ability pickers.
                                purchaseID = -1;
                            }
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[3]);
                        if (!scrolling)
                        {
                            if (GUI.Button(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 700 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), string.Empty))
                            {
                                storeID = 4;
                            }
                        }
                    }
                }
                else
                {
                    // Maximum level reached: the finished image replaces the buy button.
                    GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[4]);
                }
                // Five fixed level markers sit at x 40, 110, 179, 248 and 317 within the card;
                // levels above five show no extra marker.
                if (gadgets[i].upgradeLevel > 0)
                {
                    GUI.DrawTexture(new Rect((40 + (363 * i)) * UI.aspectRatio.x, 590 * UI.aspectRatio.y, 32 * UI.aspectRatio.x, 32 * UI.aspectRatio.y), store2Assets[17]);
                }
                if (gadgets[i].upgradeLevel > 1)
                {
                    GUI.DrawTexture(new Rect((110 + (363 * i)) * UI.aspectRatio.x, 590 * UI.aspectRatio.y, 32 * UI.aspectRatio.x, 32 * UI.aspectRatio.y), store2Assets[17]);
                }
                if (gadgets[i].upgradeLevel > 2)
                {
                    GUI.DrawTexture(new Rect((179 + (363 * i)) * UI.aspectRatio.x, 590 * UI.aspectRatio.y, 32 * UI.aspectRatio.x, 32 * UI.aspectRatio.y), store2Assets[17]);
                }
                if (gadgets[i].upgradeLevel > 3)
                {
                    GUI.DrawTexture(new Rect((248 + (363 * i)) * UI.aspectRatio.x, 590 * UI.aspectRatio.y, 32 * UI.aspectRatio.x, 32 * UI.aspectRatio.y), store2Assets[17]);
                }
                if (gadgets[i].upgradeLevel > 4)
                {
                    GUI.DrawTexture(new Rect((317 + (363 * i)) * UI.aspectRatio.x, 590 * UI.aspectRatio.y, 32 * UI.aspectRatio.x, 32 * UI.aspectRatio.y), store2Assets[17]);
                }
                GUI.color = Color.white;
            }
            else
            {
                GUI.color = Color.white;
                // Unowned gadget: affordability is checked against the first duration price. A tap
                // selects the gadget in GadgetStore (storeID 1), with the duration picker already
                // open on that card.
                if (TapCoins - Mathf.FloorToInt(gadgets[i].costs[0] * storePercentage) >= 0)
                {
                    GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[18]);
                    if (!confirmPurchase && !scrolling)
                    {
                        if (GUI.Button(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), string.Empty))
                        {
                            purchaseID = i;
                            storeID = 1;
                        }
                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[3]);
                    if (!scrolling)
                    {
                        if (GUI.Button(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 652 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), string.Empty))
                        {
                            storeID = 4;
                        }
                    }
                }
            }
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Coins the store.
    /// </summary>
    void CoinStore()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
        GUI.skin.label.font = menuFonts[3];
        GUI.skin.label.fontSize = Mathf.FloorToInt(140 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 700 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "COINS");
        GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), storeScroll, new Rect(0, 0, 2201 * UI.aspectRatio.x, 700 * UI.aspectRatio.y));
        // The loop starts at index 1, so coins[0] is never offered. Card positions use i - 1, so
        // the first offered pack sits at x 23.
        for (int i = 1; i < coins.Count; i++)
        {
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect((23 + (363 * (i - 1))) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), store2Assets[1]);
            GUI.skin.label.font = menuFonts[1];
            GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
            GUI.color = new Color32(255, 187, 51, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((23 + (363 * (i - 1))) * UI.aspectRatio.x, 208 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), coins[i].name.ToUpper());
            GUI.color = new Color32(230, 230, 230, 255);
            GUI.skin.label.font = menuFonts[2];
            GUI.skin.label.fontSize = Mathf.FloorToInt(26 * UI.aspectRatio.y);
            GUI.Label(new Rect((23 + (363 * (i - 1))) * UI.aspectRatio.x, 520 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), coins[i].description.ToUpper());
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect((90 + (363 * (i - 1))) * UI.aspectRatio.x, 300 * UI.aspectRatio.y, 200 * UI.aspectRatio.x, 200 * UI.aspectRatio.y), store2Assets[13]);
            GUI.skin.label.font = menuFonts[0];
            GUI.skin.label.fontSize = Mathf.FloorToInt(35 * UI.aspectRatio.y);
            GUI.color = new Color32(250, 199, 86, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            // The cost is shown as the CoinPack entry gives it, not computed from storePercentage.
            GUI.Label(new Rect((23 + (363 * (i - 1))) * UI.aspectRatio.x, 635 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), coins[i].cost);
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect((38 + (363 * (i - 1))) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[2]);
            if (!confirmPurchase && !scrolling)
            {
                // No TapCoins check applies, because packs are bought through the store; the whole
                // card is the buy button.
                if (GUI.Button(new Rect((23 + (363 * (i - 1))) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), string.Empty))
                {
                    // Buying hands the SKU to the store. The coins arrive later through the
                    // getPurchases poll that checkPurchases re-enables, which calls
                    // purchaseSucceed.
                    checkPurchases = true;
                    INABManager.buyProduct(coins[i].skuCode);
                }
            }
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Utilitys the store.
    /// </summary>
    void UtilityStore()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
        GUI.skin.label.font = menuFonts[3];
        GUI.skin.label.fontSize = Mathf.FloorToInt(140 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 700 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "UTILITIES");
        GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), storeScroll, new Rect(0, 0, (23 + (363 * utilities.Count)) * UI.aspectRatio.x, 700 * UI.aspectRatio.y));
        // Exactly three utility cards are drawn, so utilities needs at least three entries, while
        // the scroll width follows utilities.Count.
        for (int i = 0; i < 3; i++)
        {
            GUI.DrawTexture(new Rect((23 + xTransition + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), store2Assets[19]);
            GUI.skin.label.font = menuFonts[1];

            GUI.skin.label.fontSize = Mathf.FloorToInt(30 * UI.aspectRatio.y);
            GUI.color = new Color32(130, 130, 130, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((30 + xTransition + (363 * i)) * UI.aspectRatio.x, 208 * UI.aspectRatio.y, 300 * UI.aspectRatio.x, 75 * UI.aspectRatio.y), utilities[i].name.ToUpper());
            GUI.skin.label.font = menuFonts[2];

            GUI.color = new Color32(230, 230, 230, 255);
            GUI.skin.GetStyle("Label").fontSize = Mathf.FloorToInt(25 * UI.aspectRatio.y);
            GUI.Label(new Rect((23 + xTransition + (363 * i)) * UI.aspectRatio.x, 540 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), utilities[i].description.ToUpper());
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect((60 + xTransition + (363 * i)) * UI.aspectRatio.x, 300 * UI.aspectRatio.y, 256 * UI.aspectRatio.x, 256 * UI.aspectRatio.y), utilities[i].icon);
            GUI.DrawTexture(new Rect((100 + xTransition + (363 * i)) * UI.aspectRatio.x, 630 * UI.aspectRatio.y, 50 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), store2Assets[13]);
            GUI.skin.label.font = menuFonts[0];
            GUI.skin.label.fontSize = Mathf.FloorToInt(35 * UI.aspectRatio.y);
            GUI.color = new Color32(250, 199, 86, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            // The shown price already applies storePercentage and is floored, matching the charge
            // below.
            GUI.Label(new Rect((155 + xTransition + (363 * i)) * UI.aspectRatio.x, 630 * UI.aspectRatio.y, 200 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), Mathf.FloorToInt(utilities[i].cost * storePercentage).ToString("n0"));
            GUI.color = Color.white;

            if (TapCoins - Mathf.FloorToInt(utilities[i].cost * storePercentage) >= 0)
            {
                GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[2]);
                if (!confirmPurchase && !scrolling)
                {
                    if (GUI.Button(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), string.Empty))
                    {
                        if (trackStats == true)
                        {
                            if (GoogleAnalytics.instance)
                            {
                                GoogleAnalytics.instance.LogScreen("Confirm Purchase");
                            }
                        }

                        purchaseID = i;
                        successfulPurchase = true;
                        if (trackStats == true)
                        {
                            if (GoogleAnalytics.instance)
                            {
                                GoogleAnalytics.instance.LogScreen("Purchased Revives");
                            }
                        }
                        // A purchase adds quantity to the PlayerPrefs counter named by prefCode,
                        // so a counter at 2 with quantity 3 becomes 5. The cached revive and
                        // bypass counts are then refreshed from their keys.
                        PlayerPrefs.SetInt(utilities[purchaseID].prefCode, PlayerPrefs.GetInt(utilities[purchaseID].prefCode) + utilities[purchaseID].quantity);
                        revivePref = PlayerPrefs.GetInt("respawn");
                        hackBypassPref = PlayerPrefs.GetInt("hackBypass");

                        // Coins are spent after the counter is raised, and the balance is saved
                        // straight away.
                        TapCoins -= Mathf.FloorToInt(utilities[purchaseID].cost * storePercentage);
                        ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_3", Mathf.FloorToInt(utilities[purchaseID].cost * storePercentage), (bool success) => { });
                        Tap2Connect.SetTapCoins();
                        PlayerPrefs.SetInt("Long_Run_TapCoins", TapCoins);
                        confirmPurchase = false;
                        purchaseID = -1;
                    }
                }
            }
            else
            {
                GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[3]);
                if (!scrolling)
                {
                    // Unaffordable cards offer only a strip at the bottom, which leads to the coin
                    // store.
                    if (GUI.Button(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 700 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), string.Empty))
                    {
                        storeID = 4;
                    }
                }
            }


        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Gadgets the store.
    /// </summary>
    void GadgetStore()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
        GUI.skin.label.font = menuFonts[3];
        GUI.skin.label.fontSize = Mathf.FloorToInt(140 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect((10 + xTransition) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 700 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "GADGETS");
        GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), storeScroll, new Rect(0, 0, (23 + (363 * gadgets.Count)) * UI.aspectRatio.x, 700 * UI.aspectRatio.y));
        for (int i = 0; i < gadgets.Count; i++)
        {
            // The card whose index equals purchaseID is the open duration picker. It gets a
            // different background, and the picker replaces its description and icon.
            if (purchaseID != i)
            {
                GUI.DrawTexture(new Rect((23 + xTransition + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), store2Assets[19]);
            }
            else
            {
                GUI.DrawTexture(new Rect((23 + xTransition + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), store2Assets[1]);
            }
            GUI.skin.label.font = menuFonts[1];
            GUI.skin.label.fontSize = Mathf.FloorToInt(50 * UI.aspectRatio.y);
            GUI.color = new Color32(88, 193, 241, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((23 + xTransition + (363 * i)) * UI.aspectRatio.x, 208 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), gadgets[i].name.ToUpper());
            GUI.skin.label.font = menuFonts[2];
            // Remaining runs appear only for positive counts, so unlimited (-1) and used-up (0)
            // gadgets show none.
            if (gadgets[i].remainingUseTimes > 0)
            {
                GUI.skin.label.fontSize = Mathf.FloorToInt(25 * UI.aspectRatio.y);
                GUI.color = new Color32(88, 193, 241, 255);
                GUI.Label(new Rect((23 + xTransition + (363 * i)) * UI.aspectRatio.x, 250 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 40 * UI.aspectRatio.y), gadgets[i].remainingUseTimes + " RUNS REMAINING");
            }
            GUI.color = new Color32(230, 230, 230, 255);
            if (purchaseID != i)
            {

                GUI.skin.label.fontSize = Mathf.FloorToInt(24 * UI.aspectRatio.y);
                GUI.Label(new Rect((23 + xTransition + (363 * i)) * UI.aspectRatio.x, 460 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 260 * UI.aspectRatio.y), gadgets[i].description.ToUpper());

                GUI.DrawTexture(new Rect((60 + xTransition + (363 * i)) * UI.aspectRatio.x, 250 * UI.aspectRatio.y, 256 * UI.aspectRatio.x, 256 * UI.aspectRatio.y), gadgets[i].gadgetIcon);
            }
            else
            {
                GUI.skin.label.font = menuFonts[0];
                GUI.skin.label.fontSize = Mathf.FloorToInt(24 * UI.aspectRatio.y);
                GUI.Label(new Rect((23 + xTransition + (363 * i)) * UI.aspectRatio.x, 150 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 260 * UI.aspectRatio.y), "How long would you like to purchase the " + gadgets[i].name + " for");
            }
            GUI.color = Color.white;
            GUI.skin.label.fontSize = Mathf.FloorToInt(35 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.UpperLeft;
            // An owned gadget cannot be bought again until Start finds its runs at 0 and clears
            // gadgetPurchased.
            if (gadgets[i].gadgetPurchased == true)
            {
                GUI.DrawTexture(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[4]);
            }
            else if (i == purchaseID)
            {
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect((310 + xTransition + (363 * i)) * UI.aspectRatio.x, 190 * UI.aspectRatio.y, 62 * UI.aspectRatio.x, 61 * UI.aspectRatio.y), store2Assets[6]);
                // The small X closes the picker and forgets the chosen duration.
                if (GUI.Button(new Rect((310 + xTransition + (363 * i)) * UI.aspectRatio.x, 190 * UI.aspectRatio.y, 62 * UI.aspectRatio.x, 61 * UI.aspectRatio.y), string.Empty))
                {
                    purchaseID = -1;
                    purchaseIDTime = 0;
                }
                // Three duration rows at y 380, 475 and 570 show costs[0], costs[1] and costs[2];
                // tapping a row sets purchaseIDTime to 1, 2 or 3.
                GUI.DrawTexture(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 380 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), store2Assets[32]);
                GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                GUI.color = new Color32(253, 194, 51, 255);

                if (purchaseID > -1)
                {
                    GUI.Label(new Rect((175 + xTransition + (363 * i)) * UI.aspectRatio.x, 400 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), gadgets[purchaseID].costs[0].ToString("n0"));
                }
                GUI.color = Color.white;
                if (!confirmPurchase)
                {
                    if (GUI.Button(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 380 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), string.Empty))
                    {
                        purchaseIDTime = 1;
                    }
                }

                GUI.DrawTexture(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 475 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), store2Assets[33]);
                GUI.color = new Color32(253, 194, 51, 255);
                if (purchaseID > -1)
                {
                    GUI.Label(new Rect((175 + xTransition + (363 * i)) * UI.aspectRatio.x, 495 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), gadgets[purchaseID].costs[1].ToString("n0"));
                }
                GUI.color = Color.white;
                if (!confirmPurchase)
                {
                    if (GUI.Button(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 475 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), string.Empty))
                    {
                        purchaseIDTime = 2;

                    }
                }

                GUI.DrawTexture(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 570 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), store2Assets[34]);
                GUI.color = new Color32(253, 194, 51, 255);
                if (purchaseID > -1)
                {
                    GUI.Label(new Rect((175 + xTransition + (363 * i)) * UI.aspectRatio.x, 590 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), gadgets[purchaseID].costs[2].ToString("n0"));
                }
                GUI.color = Color.white;
                if (!confirmPurchase)
                {
                    if (GUI.Button(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 570 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), string.Empty))
                    {
                        Debug.Log("Forever");
                        purchaseIDTime = 3;
                    }
                }

                // After a duration is chosen, a marker appears beside that row at 380 +
                // (purchaseIDTime - 1) * 95, so choice 3 marks y 570.
                if (purchaseIDTime > 0)
                {
                    // With enough coins the buy button appears. Without them, the same spot leads
                    // to the coin store and closes the picker.
                    if (TapCoins - gadgets[i].costs[purchaseIDTime - 1] >= 0)
                    {
                        GUI.DrawTexture(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[2]);
                        GUI.DrawTexture(new Rect((319 + xTransition + (363 * i)) * UI.aspectRatio.x, (380 + (purchaseIDTime - 1) * 95) * UI.aspectRatio.y, 32 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), store2Assets[36]);
                        if (!confirmPurchase)
                        {
                            if (GUI.Button(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), string.Empty))
                            {
                                successfulPurchase = true;
                                if (trackStats == true)
                                {
                                    if (GoogleAnalytics.instance)
                                    {
                                        GoogleAnalytics.instance.LogScreen(gadgets[purchaseID].name + " Purchased");
                                    }
                                }
                                // Buying saves -Gadget as 1, plus the runs for the chosen
                                // duration: 3, 12, or -1 for unlimited, the same values Start
                                // reads back.
                                gadgets[purchaseID].gadgetPurchased = true;
                                PlayerPrefs.SetInt(gadgets[purchaseID].name + "-Gadget", 1);
                                if (purchaseIDTime == 1)
                                {
                                    PlayerPrefs.SetInt(gadgets[purchaseID].name + "-GadgetRuns", 3);
                                    gadgets[purchaseID].remainingUseTimes = 3;
                                }
                                if (purchaseIDTime == 2)
                                {
                                    PlayerPrefs.SetInt(gadgets[purchaseID].name + "-GadgetRuns", 12);
                                    gadgets[purchaseID].remainingUseTimes = 12;
                                }
                                if (purchaseIDTime == 3)
                                {
                                    PlayerPrefs.SetInt(gadgets[purchaseID].name + "-GadgetRuns", -1);
                                    gadgets[purchaseID].remainingUseTimes = -1;
                                }
                                // The charge is floor(costs[purchaseIDTime - 1] *
                                // storePercentage), so with storePercentage 1 a price of 2,000
                                // costs exactly 2,000.
                                TapCoins -= Mathf.FloorToInt(gadgets[purchaseID].costs[purchaseIDTime - 1] * storePercentage);
                                Social.ReportProgress("YOUR_ACHIEVEMENT_ID_5", 100.0f, (bool success) => { });
                                if (purchaseIDTime == 3)
                                {
                                    Social.ReportScore(1, "YOUR_ACHIEVEMENT_ID_1", (bool success) => { });
                                }
                                ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_3", Mathf.FloorToInt(gadgets[purchaseID].costs[purchaseIDTime - 1] * storePercentage), (bool success) => { });
                                Tap2Connect.SetTapCoins();
                                PlayerPrefs.SetInt("Long_Run_TapCoins", TapCoins);
                                confirmPurchase = false;
                                purchaseID = -1;
                            }
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[3]);
                        GUI.DrawTexture(new Rect((319 + xTransition + (363 * i)) * UI.aspectRatio.x, (380 + (purchaseIDTime - 1) * 95) * UI.aspectRatio.y, 32 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), store2Assets[37]);

                        if (GUI.Button(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), string.Empty))
                        {
                            purchaseID = -1;
                            purchaseIDTime = 0;
                            storeID = 4;
                        }

                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[35]);
                }
                if (!confirmPurchase)
                {
                    if (GUI.Button(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), string.Empty))
                    {
                    }
                }
            }
            else
            {
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect((38 + xTransition + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[2]);
                if (!confirmPurchase && !scrolling)
                {
                    // An unowned card that is not selected acts as one large button that selects
                    // it and opens the picker.
                    if (GUI.Button(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), string.Empty))
                    {
                        if (trackStats == true)
                        {
                            if (GoogleAnalytics.instance)
                            {
                                GoogleAnalytics.instance.LogScreen("Confirm Purchase");
                            }
                        }
                        purchaseID = i;
                    }
                }
            }
        }
        GUI.EndScrollView();
        if (confirmPurchase == true)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[7]);
            GUI.skin.label.font = menuFonts[0];
            GUI.skin.label.fontSize = Mathf.FloorToInt(55 * UI.aspectRatio.y);
            GUI.color = new Color32(230, 230, 230, 255);
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            if (purchaseIDTime == 1)
            {
                GUI.Label(new Rect(257 * UI.aspectRatio.x, 235 * UI.aspectRatio.y, 756 * UI.aspectRatio.x, 75 * UI.aspectRatio.y), gadgets[purchaseID].name + " for 3 runs?");
            }
            if (purchaseIDTime == 2)
            {
                GUI.Label(new Rect(257 * UI.aspectRatio.x, 235 * UI.aspectRatio.y, 756 * UI.aspectRatio.x, 75 * UI.aspectRatio.y), gadgets[purchaseID].name + " for 12 runs?");
            }
            if (purchaseIDTime == 3)
            {
                GUI.Label(new Rect(257 * UI.aspectRatio.x, 235 * UI.aspectRatio.y, 756 * UI.aspectRatio.x, 75 * UI.aspectRatio.y), gadgets[purchaseID].name + " forever?");
            }
            GUI.DrawTexture(new Rect(490 * UI.aspectRatio.x, 250 * UI.aspectRatio.y, 225 * UI.aspectRatio.x, 225 * UI.aspectRatio.y), gadgets[purchaseID].gadgetIcon);
            GUI.skin.label.font = menuFonts[0];
            GUI.skin.label.fontSize = Mathf.FloorToInt(30 * UI.aspectRatio.y);
            GUI.color = new Color32(255, 187, 51, 255);
            GUI.skin.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(new Rect(257 * UI.aspectRatio.x, 500 * UI.aspectRatio.y, 756 * UI.aspectRatio.x, 75 * UI.aspectRatio.y), "This will cost you " + Mathf.FloorToInt(gadgets[purchaseID].costs[purchaseIDTime - 1] * storePercentage) + " Tap Coins");
            if (GUI.Button(new Rect(257 * UI.aspectRatio.x, 546 * UI.aspectRatio.y, 389 * UI.aspectRatio.x, 70 * UI.aspectRatio.y), string.Empty))
            {
                confirmPurchase = false;
            }
            if (GUI.Button(new Rect(646 * UI.aspectRatio.x, 546 * UI.aspectRatio.y, 367 * UI.aspectRatio.x, 70 * UI.aspectRatio.y), string.Empty))
            {
            }
            GUI.color = Color.white;
        }
    }

    /// <summary>
    /// Abilitys the store.
    /// </summary>
    void AbilityStore()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), store2Assets[0]);
        GUI.skin.label.font = menuFonts[3];
        GUI.skin.label.fontSize = Mathf.FloorToInt(140 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.Label(new Rect(10 * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 700 * UI.aspectRatio.x, 140 * UI.aspectRatio.y), "ABILITIES");
        // Same layout and flow as GadgetStore, using abilities, the -Ability and -AbilityRuns
        // keys, and the shared purchaseID and purchaseIDTime.
        GUI.BeginScrollView(new Rect(0, 0, Screen.width, Screen.height), storeScroll, new Rect(0, 0, (23 + (363 * abilities.Count)) * UI.aspectRatio.x, 700 * UI.aspectRatio.y));
        for (int i = 0; i < abilities.Count; i++)
        {
            if (purchaseID != i)
            {
                GUI.DrawTexture(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), store2Assets[19]);
            }
            else
            {
                GUI.DrawTexture(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), store2Assets[1]);
            }
            GUI.skin.label.font = menuFonts[1];
            GUI.skin.label.fontSize = Mathf.FloorToInt(45 * UI.aspectRatio.y);
            GUI.color = new Color32(153, 204, 0, 255);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 208 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 50 * UI.aspectRatio.y), abilities[i].name.ToUpper());
            GUI.color = new Color32(230, 230, 230, 255);
            if (purchaseID != i)
            {

                GUI.skin.label.font = menuFonts[2];
                GUI.skin.label.fontSize = Mathf.FloorToInt(22 * UI.aspectRatio.y);
                GUI.Label(new Rect((23 + 368 * i) * UI.aspectRatio.x, 450 * UI.aspectRatio.y, 330 * UI.aspectRatio.x, 260 * UI.aspectRatio.y), abilities[i].description.ToUpper());

                GUI.DrawTexture(new Rect((60 + (363 * i)) * UI.aspectRatio.x, 250 * UI.aspectRatio.y, 256 * UI.aspectRatio.x, 256 * UI.aspectRatio.y), abilities[i].abilityIcon);
            }
            else
            {
                GUI.skin.label.font = menuFonts[0];
                GUI.skin.label.fontSize = Mathf.FloorToInt(24 * UI.aspectRatio.y);
                GUI.Label(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 150 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 260 * UI.aspectRatio.y), "How long would you like to purchase the " + abilities[i].name + " for");
            }
            if (abilities[i].remainingUseTimes > 0)
            {
                GUI.skin.label.fontSize = Mathf.FloorToInt(25 * UI.aspectRatio.y);
                GUI.color = new Color32(88, 193, 241, 255);
                GUI.Label(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 250 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 40 * UI.aspectRatio.y), abilities[i].remainingUseTimes + " RUNS REMAINING");
            }
            GUI.color = Color.white;
            GUI.skin.label.fontSize = Mathf.FloorToInt(35 * UI.aspectRatio.y);
            GUI.skin.label.alignment = TextAnchor.UpperLeft;
            if (abilities[i].purchased == true)
            {
                GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[4]);
            }
            else if (i == purchaseID)
            {
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect((310 + (363 * i)) * UI.aspectRatio.x, 190 * UI.aspectRatio.y, 62 * UI.aspectRatio.x, 61 * UI.aspectRatio.y), store2Assets[6]);
                if (GUI.Button(new Rect((310 + (363 * i)) * UI.aspectRatio.x, 190 * UI.aspectRatio.y, 62 * UI.aspectRatio.x, 61 * UI.aspectRatio.y), string.Empty))
                {
                    purchaseID = -1;
                    purchaseIDTime = 0;
                }
                GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 380 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), store2Assets[32]);
                GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                GUI.color = new Color32(253, 194, 51, 255);

                if (purchaseID > -1)
                {
                    GUI.Label(new Rect((175 + (363 * i)) * UI.aspectRatio.x, 400 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), abilities[purchaseID].costs[0].ToString("n0"));
                }
                GUI.color = Color.white;
                if (!confirmPurchase)
                {
                    if (GUI.Button(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 380 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), string.Empty))
                    {
                        Debug.Log("1 Hour");
                        purchaseIDTime = 1;
                    }
                }

                GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 475 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), store2Assets[33]);
                GUI.color = new Color32(253, 194, 51, 255);
                if (purchaseID > -1)
                {
                    GUI.Label(new Rect((175 + (363 * i)) * UI.aspectRatio.x, 495 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), abilities[purchaseID].costs[1].ToString("n0"));
                }
                GUI.color = Color.white;
                if (!confirmPurchase)
                {
                    if (GUI.Button(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 475 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), string.Empty))
                    {
                        Debug.Log("6 Hours");
                        purchaseIDTime = 2;
                    }
                }

                GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 570 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), store2Assets[34]);
                GUI.color = new Color32(253, 194, 51, 255);
                if (purchaseID > -1)
                {
                    GUI.Label(new Rect((175 + (363 * i)) * UI.aspectRatio.x, 590 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 80 * UI.aspectRatio.y), abilities[i].costs[2].ToString("n0"));
                }
                GUI.color = Color.white;
                if (!confirmPurchase)
                {
                    if (GUI.Button(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 570 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), string.Empty))
                    {
                        Debug.Log("Forever");
                        purchaseIDTime = 3;
                    }
                }

                if (purchaseIDTime > 0)
                {
                    if (TapCoins - abilities[i].costs[purchaseIDTime - 1] >= 0)
                    {
                        GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[2]);
                        GUI.DrawTexture(new Rect((319 + (363 * i)) * UI.aspectRatio.x, (380 + (purchaseIDTime - 1) * 95) * UI.aspectRatio.y, 32 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), store2Assets[36]);
                        if (!confirmPurchase)
                        {
                            if (GUI.Button(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), string.Empty))
                            {
                                successfulPurchase = true;
                                if (trackStats == true)
                                {
                                    if (GoogleAnalytics.instance)
                                    {
                                        GoogleAnalytics.instance.LogScreen(abilities[purchaseID].name + " Purchased");
                                    }
                                }
                                // Stores 1 in -Ability and 3, 12 or -1 in -AbilityRuns; Start's
                                // ability loop reads these back on the next load.
                                abilities[purchaseID].purchased = true;
                                PlayerPrefs.SetInt(abilities[purchaseID].name + "-Ability", 1);
                                if (purchaseIDTime == 1)
                                {
                                    PlayerPrefs.SetInt(abilities[purchaseID].name + "-AbilityRuns", 3);
                                    abilities[purchaseID].remainingUseTimes = 3;
                                }
                                if (purchaseIDTime == 2)
                                {
                                    PlayerPrefs.SetInt(abilities[purchaseID].name + "-AbilityRuns", 12);
                                    abilities[purchaseID].remainingUseTimes = 12;
                                }
                                if (purchaseIDTime == 3)
                                {
                                    PlayerPrefs.SetInt(abilities[purchaseID].name + "-AbilityRuns", -1);
                                    abilities[purchaseID].remainingUseTimes = -1;
                                }
                                if (purchaseIDTime == 3)
                                {
                                    Social.ReportScore(1, "YOUR_ACHIEVEMENT_ID_1", (bool success) => { });
                                }
                                // The charge uses the floored storePercentage price, as in the
                                // gadget store.
                                TapCoins -= Mathf.FloorToInt(abilities[purchaseID].costs[purchaseIDTime - 1] * storePercentage);
                                ((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_ACHIEVEMENT_ID_3", Mathf.FloorToInt(abilities[purchaseID].costs[purchaseIDTime - 1] * storePercentage), (bool success) => { });
                                Tap2Connect.SetTapCoins();
                                PlayerPrefs.SetInt("Long_Run_TapCoins", TapCoins);
                                confirmPurchase = false;
                                purchaseID = -1;
                            }
                        }
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[3]);
                        GUI.DrawTexture(new Rect((319 + (363 * i)) * UI.aspectRatio.x, (380 + (purchaseIDTime - 1) * 95) * UI.aspectRatio.y, 32 * UI.aspectRatio.x, 85 * UI.aspectRatio.y), store2Assets[37]);

                        if (GUI.Button(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), string.Empty))
                        {
                            purchaseID = -1;
                            purchaseIDTime = 0;
                            storeID = 4;
                        }

                    }
                }
                else
                {
                    GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[35]);
                }
                if (!confirmPurchase)
                {
                    if (GUI.Button(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 687 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), string.Empty))
                    {
                    }
                }
            }
            else
            {
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect((38 + (363 * i)) * UI.aspectRatio.x, 685 * UI.aspectRatio.y, 313 * UI.aspectRatio.x, 58 * UI.aspectRatio.y), store2Assets[2]);
                if (!confirmPurchase && !scrolling)
                {
                    if (GUI.Button(new Rect((23 + (363 * i)) * UI.aspectRatio.x, 203 * UI.aspectRatio.y, 343 * UI.aspectRatio.x, 554 * UI.aspectRatio.y), string.Empty))
                    {
                        if (trackStats == true)
                        {
                            if (GoogleAnalytics.instance)
                            {
                                GoogleAnalytics.instance.LogScreen("Confirm Purchase");
                            }
                        }
                        purchaseID = i;
                    }
                }
            }
        }
        GUI.EndScrollView();
        GUI.color = Color.white;
    }


    /// <summary>
    /// Tap2s the connect status.
    /// </summary>
    void Tap2ConnectStatus()
    {
        // Uses background image 4 when there is status text and image 3 when it is empty. The text
        // is drawn upper-case in black across the same strip.
        if (Tap2Connect.connectionStatus != string.Empty)
        {
            GUI.DrawTexture(new Rect(0, 705 * UI.aspectRatio.y, 569 * UI.aspectRatio.x, 95 * UI.aspectRatio.y), MenuElements[4]);
        }
        else
        {
            GUI.DrawTexture(new Rect(0, 705 * UI.aspectRatio.y, 569 * UI.aspectRatio.x, 95 * UI.aspectRatio.y), MenuElements[3]);
        }
        GUI.color = Color.black;
        GUI.skin.label.fontSize = Mathf.FloorToInt(40 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        GUI.Label(new Rect(68 * UI.aspectRatio.x, 714 * UI.aspectRatio.y, 501 * UI.aspectRatio.x, 86 * UI.aspectRatio.y), Tap2Connect.connectionStatus.ToUpper());
        GUI.color = Color.white;
    }

    /// <summary>
    /// Opens a web browser to our FB page
    /// </summary>
    void OpenFacebookPage()
    {
        float timeStamp = Time.timeSinceLevelLoad;
        Application.OpenURL("fb://page/000000000000000");
        // if we can't open the app page, open the web page
        if (Time.timeSinceLevelLoad - timeStamp <= 1f)
        {
            Application.OpenURL("https://www.facebook.com/ExampleGameStudio");
        }
    }
    /// <summary>
    /// Menu tab bar.
    /// </summary>
    void MenuTabBar()
    {
        // menuLoc eases toward 0 when the panel is closed or 467 when it is open, covering 4 *
        // deltaTime of the remaining gap on each call; with a deltaTime of 1/60 that is about
        // 6.7%. Everything in the panel is placed at a fixed x minus menuLoc.
        menuLoc = Mathf.Lerp(menuLoc, menuID * 467, 4 * Time.deltaTime);

        //1169 x, 10 y, 111w, 131h
        GUI.DrawTexture(new Rect((1169 - menuLoc) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 111 * UI.aspectRatio.x, 131 * UI.aspectRatio.y), menuItems[menuID]);
        // When open, the 467-wide panel spans x 813 to 1280, and the toggle moves to 702.
        // menuItems needs three textures: the closed and open toggle icons, picked by menuID, and
        // the panel.
        GUI.DrawTexture(new Rect((1280 - menuLoc) * UI.aspectRatio.x, 0, 467 * UI.aspectRatio.x, 800 * UI.aspectRatio.y), menuItems[2]);
        //Tap Coins here
        GUI.skin.label.fontSize = Mathf.FloorToInt(30 * UI.aspectRatio.y);
        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
        GUI.color = new Color32(253, 194, 51, 255);
        GUI.Label(new Rect((1345 - menuLoc) * UI.aspectRatio.x, 35 * UI.aspectRatio.y, 467 * UI.aspectRatio.x, 60 * UI.aspectRatio.y), TapCoins.ToString("n0"));
        GUI.color = Color.white;


        if (menuID == 0)
        {
            GUI.color = Color.clear;
            // Color.clear hides the button's own drawing, so only the toggle image shows.
            if (GUI.Button(new Rect((1169 - menuLoc) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 111 * UI.aspectRatio.x, 131 * UI.aspectRatio.y), string.Empty))
            {
                menuID = 1;
            }
            GUI.color = Color.white;
        }
        else
        {
            GUI.color = Color.clear;
            if (GUI.Button(new Rect((1169 - menuLoc) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 111 * UI.aspectRatio.x, 131 * UI.aspectRatio.y), string.Empty))
            {
                menuID = 0;
            }
            GUI.color = Color.white;
            // The bottom row of the panel holds the external page link, settings and credits. The
            // column starting at y 95, in 105-unit steps, opens My Spy, the store, the platform
            // achievements UI, statistics and the platform leaderboard UI.
            if (GUI.Button(new Rect((1285 - menuLoc) * UI.aspectRatio.x, 690 * UI.aspectRatio.y, 110 * UI.aspectRatio.x, 110 * UI.aspectRatio.y), string.Empty))
            {
                OpenFacebookPage();
            }

            if (GUI.Button(new Rect((1540 - menuLoc) * UI.aspectRatio.x, 690 * UI.aspectRatio.y, 100 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), string.Empty))
            {
                if (trackStats == true)
                {
                    if (GoogleAnalytics.instance)
                    {
                        GoogleAnalytics.instance.LogScreen("Settings Menu");
                    }
                }
                // xTransition is set to 0 before each screen opens, and every screen offsets its
                // content by it.
                xTransition = 0;
                drawSettings = true;
            }
            if (GUI.Button(new Rect((1645 - menuLoc) * UI.aspectRatio.x, 690 * UI.aspectRatio.y, 100 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), string.Empty))
            {
                if (trackStats == true)
                {
                    if (GoogleAnalytics.instance)
                    {
                        GoogleAnalytics.instance.LogScreen("Credits");
                    }
                }
                xTransition = 0;
                drawCredits = true;
            }
            if (GUI.Button(new Rect((1290 - menuLoc) * UI.aspectRatio.x, 95 * UI.aspectRatio.y, 450 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), string.Empty))
            {
                if (trackStats == true)
                {
                    if (GoogleAnalytics.instance)
                    {
                        GoogleAnalytics.instance.LogScreen("My Spy");
                    }
                }
                xTransition = 0;
                mySpy = true;
            }
            if (GUI.Button(new Rect((1290 - menuLoc) * UI.aspectRatio.x, 200 * UI.aspectRatio.y, 450 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), string.Empty))
            {
                if (trackStats == true)
                {
                    if (GoogleAnalytics.instance)
                    {
                        GoogleAnalytics.instance.LogScreen("Store Menu");
                    }
                }
                xTransition = 0;
                selectedGadgetY = 0;
                selectedGadgetID = -2;
                // storeActive is toggled, but the panel is only drawn while no store is open, so
                // this press always opens the store at the hub.
                storeActive = !storeActive;
                storeID = 0;
            }
            if (GUI.Button(new Rect((1290 - menuLoc) * UI.aspectRatio.x, 305 * UI.aspectRatio.y, 450 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), string.Empty))
            {
                if (trackStats == true)
                {
                    if (GoogleAnalytics.instance)
                    {
                        GoogleAnalytics.instance.LogScreen("Daily Rewards Menu");
                    }
                }
                xTransition = 0;
                // Opens the Social achievements screen of the active platform; the analytics name
                // logged just before it is a fixed string.
                Social.ShowAchievementsUI();
            }
            if (GUI.Button(new Rect((1290 - menuLoc) * UI.aspectRatio.x, 410 * UI.aspectRatio.y, 450 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), string.Empty))
            {
                if (trackStats == true)
                {
                    if (GoogleAnalytics.instance)
                    {
                        GoogleAnalytics.instance.LogScreen("Statistics Menu");
                    }
                }
                xTransition = 0;
                drawStats = true;
            }
            if (GUI.Button(new Rect((1290 - menuLoc) * UI.aspectRatio.x, 515 * UI.aspectRatio.y, 450 * UI.aspectRatio.x, 100 * UI.aspectRatio.y), string.Empty))
            {
                if (trackStats == true)
                {
                    if (GoogleAnalytics.instance)
                    {
                        GoogleAnalytics.instance.LogScreen("Highscores Menu");
                    }
                }
                xTransition = 0;
                Social.ShowLeaderboardUI();
            }

        }
    }

    /// <summary>
    /// checkVersion co-routine
    /// </summary>
    /// <returns></returns>
    public IEnumerator checkVersion()
    {
        // Coroutine started by Start in the menu. WWW downloads the version file, and the yield
        // resumes when the download completes.
        WWW w = new WWW("http://www.game-studio.example/currentVersion.txt");
        yield return(w);
        string feedback = w.text;
        // On a network error the notification is dismissed, but checkUpdate stays true, so the
        // next menu Start tries again.
        if (w.error != null)
        {
            Notification.DismissNotification(2);
        }
        else if (feedback[0] == '<')
        {
            // A reply starting with '<' is treated as an HTML page rather than a version number,
            // and the check is marked done with status 3.
            updateStatus = 3;
            checkUpdate = false;
            Notification.DismissNotification(3);
        }
        else if (float.Parse(feedback, System.Globalization.CultureInfo.InvariantCulture) <= ApplicationVersion)
        {
            // The reply is parsed with the invariant culture, so "1.2" reads as 1.2 on every
            // device locale. A remote value at or below ApplicationVersion means the app is
            // current (status 1); a higher one, such as 1.3 against 1.2, means an update exists.
            updateStatus = 1;
            checkUpdate = false;
            Notification.DismissNotification(2);
        }
        else
        {
            // Newer version: status 2, and the update notification is left showing.
            updateStatus = 2;
            checkUpdate = false;
        }
    }

    /// <summary>
    /// Gets all users.
    /// </summary>
    /// <returns>The users.</returns>
    public IEnumerator GetAllUsers()
    {
        WWW w = new WWW("http://www.game-studio.example/getAllUsers.php");
        yield return w;
        // On error, only the message is printed, and curUsers stays as it was.
        if (w.error != null)
            print(w.error);
        else
        {
            // The reply is a comma-separated list, and each name is stored upper-cased, so a
            // lookup must upper-case its input to match.
            string[] users = w.text.Split(',');
            for (int i = 0; i < users.Length; i++)
                curUsers.Add(users[i].ToUpper());
        }
        // The WWW object is disposed on both paths, after its text has been read.
        w.Dispose();
    }
    //Main Menu Variables
    public static bool inMenu = true;
    /// <summary>
    /// Static: checkVersion clears it after any server reply, so the version check runs once per
    /// session.
    /// </summary>
    public static bool checkUpdate = true;

    //Achivements
    public static bool sendAllGadgetAchievement = false;
    /// <summary>
    /// Static achievement flags. Once set, they stay set until the app restarts, which ends
    /// Update's per-frame progress reports.
    /// </summary>
    public static bool sendUpgradeAchievement = false;
    public static string inputUser = "username";
    /// <summary>
    /// Set by checkVersion: 0 not yet known, 1 current, 2 newer version available, 3 reply starting
    /// with '&lt;'.
    /// </summary>
    public static int updateStatus;
    /// <summary>
    /// Update enables this camera only while the My Spy screen is open.
    /// </summary>
    public Camera mySpyCamera;

    public GUITexture gameLogo;

    //Outfit array for available outfits
    public GameObject[] outfitObjs;
}
