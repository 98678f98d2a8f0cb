/*
 * Builds the whole scene in one pass of Build: Obj creates objects, Add attaches components, and
 * Set writes their fields by name through reflection, private ones included. Managers and
 * controllers come first, then objects kept as prefabs in Resources, then the canvas UI, and last
 * the popups, which Popup parents under the PopupManager object held in the popups field. Objects
 * built earlier are passed to later components as field values, so statement order matters
 * wherever an object is reused. Label, Toast and BoostIcons build pieces that recur.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the Unity editor would have saved it: objects, components and
/// their serialized fields, and the prefabs.
/// </summary>
public static class GameScene {
    /// <summary>
    /// Parent of every popup. Popup reads it, so Build must assign it before the first Popup call,
    /// or popups would land at the scene root.
    /// </summary>
    static GameObject popups;
    /// <summary>
    /// Boost ids that name both the hidden icons made by BoostIcons and the boost buttons of the
    /// speed-up popup.
    /// </summary>
    static readonly string[] boostIds = { "BOOST_TIME", "BOOST_HALF" };

    public static void Build() {
        GameObject managers = Obj("Managers");
        Add<InitializationManager>(managers);
        Add<DAO>(managers);
        Add<PlayerManager>(managers);
        Add<LocalizationManager>(managers);
        Add<TransitionSceneManager>(managers);
        Add<AnalyticsManager>(managers);
        Add<AdManager>(managers);
        Add<AdCoinsManager>(managers);
        Add<EggManager>(managers);
        Add<MachineManager>(managers);
        Add<DailyTaskManager>(managers);
        Add<GameController>(Obj("GameController"));
        GameObject clawbert = Obj("Clawbert");
        // The bubble label starts hidden and empty; ClawbertSpeakBehaviour sets its text and shows
        // it only while speaking.
        Add<ClawbertSpeakBehaviour>(clawbert, "bubble", Label("Bubble", clawbert, "", false));

        GameObject eggItem = Obj("EggItem");
        // ItemController.InitWithLivingInstance and ApplyBoost call timerBehaviour and show icons
        // under boostIcons, so both are wired here.
        ItemController item = Add<ItemController>(eggItem, "boostIcons", BoostIcons(eggItem));
        Set(item, "timerBehaviour", Add<TimerBehaviour>(eggItem, "countdownText", Label("Time", eggItem)));
        // Kept at the root and added to Resources like a prefab; the slots and the speed-up popup
        // also receive it as itemPrefab.
        Resources.Add(eggItem);
        GameObject arrow = Obj("TutorialArrow");
        Resources.Add(arrow);

        GameObject canvas = Obj("Canvas");
        GameObject slots = Obj("Slots", canvas);
        // Two slots, indices 0 and 1. ItemController uses the index into the player's slots list.
        for (int slot = 0; slot < 2; slot++) {
            Add<SlotButtonController>(Obj("Slot" + slot, slots), "slotIndex", slot, "itemPrefab", eggItem);
        }
        Add<RotateAllTheTime>(Obj("Spinner", canvas), "speed", 90f);
        Add<SpriteLifetime>(Obj("Sparkle", canvas), "lifetime", 1f);
        Add<TadaAnimationBehaviour>(Obj("Tada", canvas), "tadaDuration", 0.5f);
        GameObject loader = Obj("Loader", canvas);
        Add<RotateAnimationBehaviour>(loader, "objectToRotate", Obj("Icon", loader), "rotationDuration", 0.5f);
        GameObject sound = Obj("SoundToggle", canvas);
        // Sound starts with the ON label visible and the OFF label hidden.
        Add<ToggleTextAnimator>(sound, "_textON", Label("On", sound, "Sound ON"), "_textOff", Label("Off", sound, "Sound OFF", false));
        GameObject music = Obj("MusicToggle", canvas);
        Add<ToggleChildGameObjectBehaviour>(music);
        Label("Check", music, "Music ON");
        GameObject badge = Obj("SceneBadge", canvas);
        // The badge is tied to the Main scene, the one Program loads at start.
        Add<ToggleChildGameObjectBySceneBehaviour>(badge, "scenesOfInterest", new List<string> { "Main" });
        Label("Badge", badge, "Main scene");
        GameObject timer = Obj("Timer", canvas);
        Add<TimerBehaviour>(timer, "countdownText", Label("Time", timer), "imageFiller", Add<Image>(Obj("Fill", timer)));
        Add<SettingsController>(Obj("SettingsButton", canvas));
        // This object gets a second component, a Button, in the ResetMachineTimer wiring below,
        // which lists that Button among resetButtons.
        GameObject resetButton = Obj("ResetMachineButton", canvas);
        Add<ResetMachineButtonController>(resetButton, "popupName", "PopupResetMachine");
        // The name must match the PopupRateUs object created at the end of Build.
        Add<BasePopupButtonController>(Obj("RateUsButton", canvas), "popupName", "PopupRateUs");
        GameObject freeCoins = Obj("FreeCoins", canvas);
        Add<TimerBehaviour>(freeCoins, "countdownText", Label("Countdown", freeCoins));
        Add<ToyCoinsPrizeNotificationController>(freeCoins, "ToysWithPrizes", Label("Prize", freeCoins, "Free coins!", false));
        Add<StoreButtonController>(Obj("StoreButton", canvas));
        GameObject adButton = Obj("AdButton", canvas);
        // The container holding the coin amount starts hidden.
        GameObject adContainer = Obj("Container", adButton, false);
        Add<StaticAdButtonController>(adButton, "watchAdBehaviour", Add<WatchAdBehaviour>(adButton), "buttonContainer", adContainer, "coinsAmount", Label("Coins", adContainer));
        GameObject puzzleButton = Obj("PuzzleButton", canvas);
        Add<PuzzleButtonController>(puzzleButton, "enabled", Obj("Enabled", puzzleButton), "disabled", Obj("Disabled", puzzleButton),
            "button", Add<Button>(puzzleButton), "notifyController", Add<NotifyController>(Obj("Notify", puzzleButton)));
        GameObject toasts = Obj("Toasts", canvas);
        // Both toasts are built hidden. FloatingNotifyBehaviour starts its three-second hide in
        // OnEnable, so each activation shows a toast for about three seconds.
        Add<ToastTaskProgressController>(toasts, "floatingNotifyTasksBehaviour", Toast<FloatingNotifyTasksBehaviour>("TaskToast", toasts),
            "floatingNotifyWorldsBehaviour", Toast<FloatingNotifyWorldsBehaviour>("WorldToast", toasts));
        // CanvasBottom is a separate root, not a child of Canvas.
        GameObject worldSelect = Obj("WorldSelectUI", Obj("CanvasBottom"));
        Add<WorldSelectMachineController>(worldSelect, "lockedIcon", Obj("Locked", worldSelect));
        GameObject reset = Obj("ResetMachineTimer", canvas);
        GameObject resetTimer = Obj("Timer", reset);
        // The Button for resetButtons goes on the earlier ResetMachineButton object.
        // tutorialObjectContainer is a new hidden child, distinct from the TutorialArrow prefab.
        // The LocalizeMe goes on the label Text's own object.
        Add<ResetMachineTimerController>(reset, "timerBehaviour", Add<TimerBehaviour>(resetTimer, "countdownText", Label("Time", resetTimer)),
            "noMoreContentAnimator", Add<Animator>(Obj("NoMoreContent", reset), "enabled", false), "tapMeIndicator", Add<Image>(Obj("TapMe", reset)),
            "resetButtons", new List<Button> { Add<Button>(resetButton) }, "contentCanvas", Obj("Content", reset).transform,
            "tutorialObjectContainer", Obj("TutorialArrow", reset, false), "normalTextContainer", Obj("NormalText", reset), "freeTextContainer", Obj("FreeText", reset, false),
            "TimerLabel", Add<LocalizeMe>(Label("Label", reset).gameObject, "key", "main_scene_reset_machine_timer_label"));

        // Must come before every Popup call below, because Popup parents under this object.
        popups = Obj("PopupManager");
        Add<PopupManager>(popups);
        Add<GooglePlayController>(Obj("GooglePlayController"));
        Label("Title", Popup<PopupSettings>("PopupSettings").gameObject, "Settings");
        Popup<PopupBaseController>("PopupResetMachine");
        PopupStoreController store = Popup<PopupStoreController>("PopupStore");
        GameObject gemStore = Obj("GemStore", store.gameObject);
        // GemStore holds both gem lists, Gems and Special, so hiding GemStore hides both; the
        // no-connection notice starts hidden.
        Set(store, "CoinContent", Obj("Coins", store.gameObject), "GemStore", gemStore, "GemContent", Obj("Gems", gemStore), "GemSpecialContent", Obj("Special", gemStore),
            "ShowNoConnectionToInternet", Label("NoConnection", store.gameObject, "No connection", false), "FreeGems", Obj("FreeGems", store.gameObject));
        PopupGetGemController getGem = Popup<PopupGetGemController>("PopupGetGem");
        Set(getGem, "icon", Obj("Icon", getGem.gameObject).transform, "amount", Label("Amount", getGem.gameObject));
        PopupConfirmAdWatchController confirmAd = Popup<PopupConfirmAdWatchController>("PopupConfirmAdWatch");
        Set(confirmAd, "text", Label("Text", confirmAd.gameObject));
        PopupWorldLockedController worldLocked = Popup<PopupWorldLockedController>("PopupWorldLocked");
        GameObject buy = Obj("Buy", worldLocked.gameObject);
        Text buyText = Label("BuyText", buy);
        // The tinting component sits on the same object as the Text passed as buyButtonText.
        Set(worldLocked, "description", Label("Description", worldLocked.gameObject), "gotchaButton", Obj("Gotcha", worldLocked.gameObject), "buyWithGemsButton", buy,
            "buyButtonText", buyText, "notEnoughGemsController", Add<NotEnoughCoinsTextTinting>(buyText.gameObject));
        PopupPuzzleGalleryController gallery = Popup<PopupPuzzleGalleryController>("PopupPuzzleGallery");
        Set(gallery, "pieces", Label("Pieces", gallery.gameObject));
        // Page numbers are 1 and 2, counted from 1 unlike the slot indices; each page's new marker
        // starts hidden.
        for (int page = 1; page <= 2; page++) {
            GameObject pageButton = Obj("Page" + page, gallery.gameObject);
            Add<PuzzlePageButtonController>(pageButton, "pageNum", page, "newContent", Label("New", pageButton, "new", false));
        }
        Popup<PopupBaseController>("PopupCollectEgg");
        Label("Story", Popup<PopupTutorialController>("PopupTutorial").gameObject, "A machine full of eggs!");
        PopupUnlockedBoostsController boosts = Popup<PopupUnlockedBoostsController>("PopupUnlockedBoosts");
        // The popup gets its own set of hidden boost icons, one per id in boostIds.
        Set(boosts, "boostIcons", BoostIcons(boosts.gameObject), "title", Label("Title", boosts.gameObject), "description", Label("Description", boosts.gameObject),
            "amountOfFreeBoosts", Label("Amount", boosts.gameObject));
        PopupSpeedUpEggHatchingController speedUp = Popup<PopupSpeedUpEggHatchingController>("PopupSpeedUpEggHatching");
        GameObject pay = Obj("Pay", speedUp.gameObject);
        Text price = Label("Price", pay);
        GameObject boostButtons = Obj("BoostButtons", speedUp.gameObject);
        // Each button is named by its boost id and gets its Button before BoostController, which
        // reads that Button in ButtonActive and OnBoostTap.
        foreach (string boost in boostIds) {
            GameObject button = Obj(boost, boostButtons);
            Add<Button>(button);
            Add<BoostController>(button, "boostName", boost);
        }
        // pab is the PopupAnimationsBehaviour that Popup added. tutorialArrow is the root prefab
        // built earlier. NoEgg starts hidden.
        Set(speedUp, "title", Label("Title", speedUp.gameObject, "Hatch now"), "description", Label("Description", speedUp.gameObject), "eggTransform", Obj("Egg", speedUp.gameObject).transform,
            "pab", speedUp.GetComponent<PopupAnimationsBehaviour>(), "itemPrefab", eggItem, "payWithCoinsButton", Add<Button>(pay), "priceText", price,
            "coinCostTextTinter", Add<NotEnoughCoinsTextTinting>(price.gameObject), "tutorialArrow", arrow, "tutorialArrowContent", Obj("ArrowContent", speedUp.gameObject).transform,
            "BoostButtons", boostButtons, "NoEgg", Obj("NoEgg", speedUp.gameObject, false));
        PopupOnlineSavedData onlineSavedData = Popup<PopupOnlineSavedData>("PopupOnlineSavedData");
        Set(onlineSavedData, "text", Label("Text", onlineSavedData.gameObject));
        Label("Text", Popup<PopupConflictingDataOnSaveConfirmController>("PopupConflictingDataOnSaveConfirm").gameObject, "The cloud save is yours now.");
        // The store item and the coin and gem icons are kept at the root and registered in
        // Resources as prefabs.
        GameObject storeItem = Obj("StoreItem");
        Add<StoreItemController>(storeItem, "amount", Label("Amount", storeItem), "price", Label("Price", storeItem));
        Resources.Add(storeItem);
        Resources.Add(Obj("CoinIcon"));
        Resources.Add(Obj("GemIcon"));
        // Parented under popups directly rather than through Popup, so it gets no overlay, panel
        // or PopupAnimationsBehaviour.
        GameObject rateUs = Obj("PopupRateUs", popups);
        Add<RateUsPopupController>(rateUs, "buttonAndroid", Obj("Android", rateUs), "buttonIOS", Obj("IOS", rateUs), "buttonAmazon", Obj("Amazon", rateUs));
    }

    /// <summary>An icon for each boost, named by its id, hidden.</summary>
    static Transform BoostIcons(GameObject parent) {
        // The container stays active and only its children start hidden, so
        // ItemController.ApplyBoostAnimations can hide all of them and then show those whose ids
        // are on the slot.
        GameObject icons = Obj("Boosts", parent);
        foreach (string boost in boostIds) {
            Obj(boost, icons, false);
        }
        return icons.transform;
    }

    /// <summary>A hidden toast that a swipe dismisses.</summary>
    static T Toast<T>(string name, GameObject parent) where T : FloatingNotifyBehaviour {
        // The toast starts inactive, so its hide timer does not run until something activates it.
        GameObject toast = Obj(name, parent, false);
        Add<SwipeDetectorController>(toast);
        // The text label is an active child, visible whenever the toast itself is.
        return Add<T>(toast, "text", Label("Text", toast));
    }

    /// <summary>A popup under the PopupManager, with its overlay, panel and animations.</summary>
    static T Popup<T>(string name, params object[] fields) where T : PopupBaseController {
        GameObject popup = Obj(name, popups);
        // Overlay and panel are added before T, so the PopupAnimationsBehaviour is already present
        // when T is added and when Build later reads it with GetComponent. The overlay's
        // CanvasGroup starts at alpha 0.8.
        Add<PopupAnimationsBehaviour>(popup, "_overlay", Add<CanvasGroup>(Obj("Overlay", popup), "alpha", 0.8f), "_panel", Obj("Panel", popup).transform);
        return Add<T>(popup, fields);
    }

    /// <summary>
    /// A null parent leaves the object at the scene root; objects are active unless active is
    /// false.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true) {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a component and sets its fields, as name/value pairs, private ones too.
    /// A component given for a GameObject field stands for its object.</summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component => Set(go.AddComponent<T>(), fields);

    /// <summary>
    /// Fields come in name/value pairs: index 0 is a name, 1 its value, and so on. A name that
    /// matches no field is skipped silently. A trailing name with no value throws
    /// IndexOutOfRangeException once its field is found.
    /// </summary>
    public static T Set<T>(T c, params object[] fields) where T : Component {
        for (int i = 0; i < fields.Length; i += 2) {
            // Walks from the runtime type up through its base types, because GetField does not
            // return private fields declared on a base class. The first type that declares the
            // name wins.
            for (Type t = c.GetType(); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) {
                    // For a GameObject field, a Component value is replaced by its gameObject. Any
                    // other value is stored as is, and a type mismatch makes SetValue throw.
                    f.SetValue(c, f.FieldType == typeof(GameObject) && fields[i + 1] is Component part ? part.gameObject : fields[i + 1]);
                    break;
                }
            }
        }
        return c;
    }

    /// <summary>
    /// Adds a child object with a Text set to the given text, empty by default, and returns the
    /// Text.
    /// </summary>
    public static Text Label(string name, GameObject parent, string text = "", bool active = true) => Add<Text>(Obj(name, parent, active), "text", text);
}
