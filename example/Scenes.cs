// The build's scene table: each scene the game loads, with the objects and components it holds (one line per entry;
// entry forms: see the top of stubs/UnityEngine/Host.cs). Objects sit at the paths the code finds them at; a field given
// in JSON points at the object at that path. Scene parts used more than once are prefabs under Resources/Scenes.
using System.Linq;
using UnityEngine.StandIn;
using static UnityEngine.StandIn.Host;

public static class Scenes
{
	const string P = "/Canvas/Popups/";   // the PopupController's children are the popups, named as PopupManager.GetPopup asks

	public static void Register()
	{
		RegisterScene("SplashScene", 0,
			E("/Canvas/Splash", "SplashController"),
			E("/Canvas/Splash/Version", "Text", "VersionToText"),
			E("/Canvas/Splash/PopupFreeSpace", "PopupFreeDiskSpaceController"),
			Off("/Canvas/Splash/PopupFreeSpace/popup"),
			E("/Canvas/Splash/PopupFreeSpace/popup/content", "Text"),
			E("/Canvas/PopupConflictingData", "PopupConflictingDataController {\"confirmPopup\": \"/Canvas/PopupConflictingDataConfirm\"}"),
			Off("/Canvas/PopupConflictingData/Popup"),
			E("/Canvas/PopupConflictingData/Popup/content", "Text"),
			E("/Canvas/PopupConflictingDataConfirm", "PopupConflictingDataConfrimController {\"PopupConflictingData\": \"/Canvas/PopupConflictingData\"}"),
			Off("/Canvas/PopupConflictingDataConfirm/Popup"),
			E("/Canvas/PopupConflictingDataConfirm/Popup/description", "Text"),
			// cross promotion: kept across scenes (DontDestroyOnLoad); the banners open from the menu's "more games"
			E("/HyperCross", "HyperCrossActions {\"downloadOnEnable\": true, \"crossPromoBanners\": \"Banners\"}"),
			Off("/HyperCross/Banners", "HyperCrossPromo {\"banners\": [\"Banner1\", \"Banner2\", \"Banner3\"]}"),
			E("/HyperCross/Banners/Banner1", "GoToWeb", "Image"),
			E("/HyperCross/Banners/Banner2", "GoToWeb", "Image"),
			E("/HyperCross/Banners/Banner3", "GoToWeb", "Image"));

		RegisterScene("LoadingScene", 1,
			E("/LoadingScene", "LoadingSceneManager"));

		RegisterScene("LoadingAnimationScene", 2,
			E("/LoadingAnimation", "LoadingAnimationController"),
			E("/LoadingAnimation/transitionController", "PopupLoadingTransitionController"),
			Off("/LoadingAnimation/transitionController/popup", "PopupAnimationsBehaviour"));

		RegisterScene("MainScene", 3, new[] {
			E("/GameController", "GameController {\"_canvas\": \"/Canvas\", \"_clawSpawnPoint\": \"/Machine/ClawSpawnPoint\", \"_collider\": \"/Machine/Floor\", "
				+ "\"_canvasElementsContainer\": \"/Canvas/CanvasElements\", \"_usableItemsMask\": [\"Default\"], \"_currenciesController\": \"/CanvasCurrencies/Currencies\"}"),
			E("/Audio", "@Scenes/Audio", "AudioController"),
			E("/HyperNet", "HyperNetActions"),

			// the claw machine (world units; the camera shows x -2.8..2.8, y -5..5): art, claw start, floor, walls, item spawn points
			E("/Machine/MachineArt", "MachineInGameController"),
			E("/Machine/ClawSpawnPoint", "Transform {\"localPosition\": {\"x\": 0, \"y\": 3, \"z\": 0}}"),
			E("/Machine/Floor", "BoxCollider2D {\"size\": {\"x\": 5.6, \"y\": 0.4}}", "Transform {\"localPosition\": {\"x\": 0, \"y\": -0.6, \"z\": 0}}"),
			E("/Machine/WallLeft", "BoxCollider2D {\"size\": {\"x\": 0.4, \"y\": 6}}", "Transform {\"localPosition\": {\"x\": -2.8, \"y\": 2, \"z\": 0}}"),
			E("/Machine/WallRight", "BoxCollider2D {\"size\": {\"x\": 0.4, \"y\": 6}}", "Transform {\"localPosition\": {\"x\": 2.8, \"y\": 2, \"z\": 0}}"),
			E("/Machine/SpawnPoints/SpawnPoint1", "SpawnPointBehaviour", "Transform {\"localPosition\": {\"x\": -1.8, \"y\": 0.5, \"z\": 0}}"),
			E("/Machine/SpawnPoints/SpawnPoint2", "SpawnPointBehaviour", "Transform {\"localPosition\": {\"x\": -0.6, \"y\": 0.7, \"z\": 0}}"),
			E("/Machine/SpawnPoints/SpawnPoint3", "SpawnPointBehaviour", "Transform {\"localPosition\": {\"x\": 0.6, \"y\": 0.5, \"z\": 0}}"),
			E("/Machine/SpawnPoints/SpawnPoint4", "SpawnPointBehaviour", "Transform {\"localPosition\": {\"x\": 1.8, \"y\": 0.7, \"z\": 0}}"),

			// the main canvas: machine controls, Clawbert, toasts, indicators
			E("/Canvas", "Canvas"),
			E("/Canvas/CanvasElements"),
			E("/Canvas/ClawbertTalk", "ClawbertTalkController"),
			E("/Canvas/StoreButton", "StoreController", "StoreButtonController"),
			E("/Canvas/Stick", "StickBehaviour {\"Button\": \"/Canvas/GrabButton\"}"),
			E("/Canvas/GrabButton", "GrabButtonBehaviour", "Animator"),
			E("/Canvas/ResetMachine", "ResetMachineButtonController", "ResetMachineTimerController"),
			E("/Canvas/ResetMachine/timerBehaviour", "TimerBehaviour"),
			E("/Canvas/ResetMachine/TimerLabel", "Text", "LocalizeMe"),
			E("/Canvas/WorldCompleted", "WorldCompletedController"),
			E("/Canvas/TimeLimitedWorlds", "TimeLimitedWorldListener"),
			E("/Canvas/NotifyIndicators", "NotifyIndicatorController"),
			E("/Canvas/Toasts", "ToastTaskProgressController"),
			Off("/Canvas/Toasts/floatingNotifyTasksBehaviour", "FloatingNotifyTasksBehaviour", "SwipeDetectorController", "DismissAnimationBehaviour"),
			Off("/Canvas/Toasts/floatingNotifyWorldsBehaviour", "FloatingNotifyWorldsBehaviour", "SwipeDetectorController", "DismissAnimationBehaviour"),
			E("/Canvas/FlyingAds", "FlyingAdSpawnerV2Controller {\"leftSpawnPoints\": [\"Left\"], \"rightSpawnPoints\": [\"Right\"], \"adButtonPrefab\": \"@UI/FlyingAd\"}"),
			E("/Canvas/FlyingAds/Left"),
			E("/Canvas/FlyingAds/Right"),
			E("/Canvas/HyperCrossInterstatial", "HyperCrossInterstatial {\"tutorialFinishedPlayerPrefsKey\": \"isTutorialFinished\"}"),
			E("/Canvas/HyperCrossInterstatial/webPageBtn", "GoToWeb"),
			E("/Canvas/HyperCrossInterstatial/background", "Image"),
			E("/Canvas/Debug", "DebugButtonController", "HideIfNotInDebugMode"),
			E("/Canvas/Tutorial", "TutorialController {\"HiddenThings\": [\"/Canvas/Buttons\"]}"),

			// the menu buttons (hidden during the tutorial); a "Notify" child holds the NotifyController that shows the button's badge
			E("/Canvas/Buttons/Hats", "HatSelectorButtonController"),
			E("/Canvas/Buttons/Hats/Notify", "@Scenes/Notify", "NotifyController {\"button\": \"HATS\"}"),
			E("/Canvas/Buttons/World", "WorldSelectorButtonController"),
			E("/Canvas/Buttons/World/Notify", "@Scenes/Notify", "NotifyController {\"button\": \"WORLD\"}"),
			E("/Canvas/Buttons/TimeLimitedWorld", "TimeLimitedWorldSelectorButtonController"),
			E("/Canvas/Buttons/TimeLimitedWorld/timer", "TimerBehaviour"),
			E("/Canvas/Buttons/TimeLimitedWorld/Notify", "@Scenes/Notify", "NotifyController {\"button\": \"TIME_LIMITED_WORLD\"}"),
			E("/Canvas/Buttons/SpecialWorld", "SpecialWorldNotification {\"machineID\": \"MACHINE_0002\", \"notificationClicked\": \"SpecialWorldNotificationClicked\", "
				+ "\"startTime\": {\"day\": 1, \"month\": 2, \"isEveryYear\": true}, \"endTime\": {\"day\": 1, \"month\": 3, \"isEveryYear\": true}}"),
			E("/Canvas/Buttons/DailySpin", "DailySpinButtonController", "DailySpinListener"),
			E("/Canvas/Buttons/DailySpin/Notify", "@Scenes/Notify", "NotifyController {\"button\": \"DAILY_SPIN\"}"),
			E("/Canvas/Buttons/DailyTasks", "DailyTaskController"),
			E("/Canvas/Buttons/DailyTasks/Notify", "@Scenes/Notify", "NotifyController {\"button\": \"CHECKLIST\"}"),
			E("/Canvas/Buttons/DailyChest/Notify", "@Scenes/Notify", "NotifyController {\"button\": \"DAILY_CHEST\"}"),
			E("/Canvas/Buttons/Puzzles", "PuzzleButtonController"),
			E("/Canvas/Buttons/Puzzles/Notify", "@Scenes/Notify", "NotifyController {\"button\": \"NEW_PUZZLE_PIECE\"}"),
			E("/Canvas/Buttons/PuzzleIndicator", "PuzzleIndicatorButtonController"),
			E("/Canvas/Buttons/PuzzleIndicator/Notify", "@Scenes/Notify", "NotifyController {\"button\": \"NEW_PUZZLE_PIECE\"}"),
			E("/Canvas/Buttons/LimitedOffer", "LimitedOfferController"),
			E("/Canvas/Buttons/LimitedOffer/Notify", "@Scenes/Notify", "NotifyController {\"button\": \"STARTER_PACK_OFFER\"}"),
			E("/Canvas/Buttons/LimitedOffer/timerToActivate", "TimerBehaviour"),
			E("/Canvas/Buttons/LimitedOffer/timerToHideButton", "TimerBehaviour"),
			E("/Canvas/Buttons/StaticAd", "StaticAdButtonController {\"watchAdBehaviour\": \"/Canvas/Buttons/StaticAd\"}", "WatchAdBehaviour"),
			E("/Canvas/Buttons/Menu", "MenuButtonController"),
			E("/Canvas/Buttons/Menu/Notify", "@Scenes/Notify", "NotifyController {\"button\": \"ANY_NOTIFICATION\"}"),
			E("/Canvas/Buttons/Settings", "SettingsController"),

			// currencies and the egg slots
			E("/CanvasCurrencies/Currencies", "@Scenes/Currencies"),
			E("/CanvasBottomUI/SlotsContainer", "SlotsController"),
			E("/CanvasBottomUI/SlotsContainer/Slots/Slot1", "SlotButtonController"),
			E("/CanvasBottomUI/SlotsContainer/Slots/Slot2", "SlotButtonController"),
			E("/CanvasBottomUI/SlotsContainer/Slots/Slot3", "SlotButtonController"),

			// the popups only this scene opens
			E("/Canvas/Popups", "PopupController"),
			E(P + "PopupTutorial", "@Scenes/Popup", "PopupTutorialController"),
			E(P + "PopupSpeedUpEggHatching", "@Scenes/Popup", "PopupSpeedUpEggHatchingController {\"itemPrefab\": \"@MainScene/Items/Item\"}"),
			E(P + "PopupSpeedUpEggHatching/popup/eggTransform"),
			E(P + "PopupSpeedUpEggHatching/popup/coinCostTextTinter", "NotEnoughCoinsTextTinting"),
			E(P + "PopupSpeedUpEggHatching/popup/BoostButtons/SpeedUp", "BoostController {\"boostName\": \"SPEEDUP\", \"currencyAccepted\": \"boost_speedup\"}", "Button", "Animator"),
			E(P + "PopupSpeedUpEggHatching/popup/BoostButtons/DoubleReward", "BoostController {\"boostName\": \"DOUBLEREWARD\", \"currencyAccepted\": \"boost_doublereward\"}", "Button", "Animator"),
			E(P + "PopupSpeedUpEggHatching/popup/BoostButtons/GuaranteedToy", "BoostController {\"boostName\": \"GUARANTEEDTOY\", \"currencyAccepted\": \"boost_guaranteedtoy\"}", "Button", "Animator"),
			E(P + "PopupBoostSystem", "@Scenes/Popup", "PopupBoostSystemController"),
			E(P + "PopupBoostSystem/popup/tinting", "NotEnoughCoinsTextTinting"),
			E(P + "PopupBuySlot", "@Scenes/Popup", "PopupBuySlot"),
			E(P + "PopupBuySlot/popup/costTextTinter", "NotEnoughCoinsTextTinting"),
			E(P + "PopupResetMachine", "@Scenes/Popup", "PopupResetMachineController"),
			E(P + "PopupResetMachine/popup/notEnoughTextTinting", "NotEnoughCoinsTextTinting"),
			E(P + "PopupResetMachine/popup/cooldownBuyWithAdButton", "PayWithAdCooldownController", "TimerBehaviour"),
			E(P + "PopupResetMachine/popup/currencyAmount", "Text"),
			E(P + "PopupResetMachine/popup/currencyName", "Text"),
			E(P + "PopupResetMachine/popup/currencyButtonAmount", "Text"),
			E(P + "PopupDailySpin", "@Scenes/Popup", "PopupDailySpinController"),
			E(P + "PopupDailySpin/timer", "TimerBehaviour"),
			E(P + "PopupDailySpin/popup/rewardsSpinner", "@Scenes/SpinWheel"),
			E(P + "PopupDailyTasks", "@Scenes/Popup", "PopupDailyTaskController {\"taskGO\": \"@UI/Task\"}", "TimerBehaviour"),
			Off(P + "PopupDailyTasks/popup", "HideTaskNotification"),
			E(P + "PopupDailyTasks/popup/verticalGrid"),
			E(P + "PopupDailyChest", "@Scenes/Popup", "PopupDailyChestController"),
			E(P + "PopupDailyChest/popup/normalButtonTimer", "TimerBehaviour"),
			E(P + "PopupDailyChest/popup/premiumButtonTimer", "TimerBehaviour"),
			E(P + "PopupStarterPack", "@Scenes/Popup", "PopupBuyLimitedOffer"),
			E(P + "PopupStarterPack/timerBehaviour", "TimerBehaviour"),
			E(P + "PopupStarterPack/popup/price", "Text"),
			E(P + "PopupSettings", "@Scenes/Popup", "PopupSettings"),
			E(P + "PopupSettings/popup/userId", "Text"),
			E(P + "PopupSettings/popup/gameVersion", "Text"),
			E(P + "PopupSettings/popup/langName", "Text"),
			E(P + "PopupLanguages", "@Scenes/Popup", "PopupLanguagesController {\"languagePopup\": \"@UI/Language\"}"),
			E(P + "PopupLanguages/popup/languageContainer"),
			E(P + "PopupMenu", "@Scenes/Popup", "PopupMenuController"),
			E(P + "PopupMenu/popup/GooglePlay", "GooglePlayController"),
			E(P + "PopupMenu/popup/GooglePlay/localizeMe", "Text", "LocalizeMe"),
			E(P + "PopupMenu/popup/Counters", "MainMenuCounters"),
			E(P + "PopupMenu/popup/Counters/checkListTimer", "TimerBehaviour"),
			E(P + "PopupMenu/popup/Counters/dailySpinTimer", "TimerBehaviour"),
			E(P + "PopupMenu/popup/RateUs", "ChooseButtonByPlatformBehaviour", "OpenUrlBehaviour"),
			E(P + "PopupMenu/popup/MoreGames", "HideShowGO"),
			E(P + "PopupPasscode", "@Scenes/Popup", "PopupPasscodeController"),
			E(P + "PopupDebug", "@Scenes/Popup", "PopupDebugController"),
			E(P + "PopupKiip", "@Scenes/Popup", "PopupKiipController"),
			E(P + "PopupConfirmAdWatch", "@Scenes/Popup", "PopupConfirmAdWatchController", "WatchAdBehaviour"),
			E(P + "PopupGetEgg", "@Scenes/Popup", "PopupGetEggController"),
			E(P + "PopupChargeCoinsPerPlay", "@Scenes/Popup", "PopupChargeCoinsPerPlayController"),
			E(P + "PopupChargeCoinsPerPlay/popup/ChargeCoinsAmount", "Text"),
			E(P + "PopupUnlockedBoosts", "@Scenes/Popup", "PopupUnlockedBoostsController"),
			E(P + "PopupOfferWallExit", "@Scenes/Popup", "PopupBaseController"),
			Off(P + "PopupOfferWallExit/popup", "OfferWallStuff"),
			E(P + "PopupOfferWallSuccess", "@Scenes/Popup", "PopupBaseController"),
			Off(P + "PopupOfferWallSuccess/popup", "OfferWallStuff {\"giveRewardOnClose\": true}"),
			E(P + "PopupConflictingDataOnSave", "@Scenes/Popup", "PopupOnlineSavedData"),
			E(P + "PopupConflictingDataOnSaveConfirm", "@Scenes/Popup", "PopupConflictingDataOnSaveConfirmController"),

		}.Concat(SharedPopups()).ToArray());

		RegisterScene("WorldSelectorScene", 4, new[] {
			E("/GameMimicController", "GameMimicController {\"_canvas\": \"/Canvas\", \"_clawSpawnPoint\": \"/Canvas/Clawbert/ClawSpawnPoint\"}"),
			E("/Audio", "@Scenes/Audio", "AudioController"),

			// the islands, their backgrounds and Clawbert
			E("/Canvas", "Canvas"),
			E("/Canvas/Backgrounds", "WorldBackgroundsController"),
			E("/Canvas/Worlds", "WorldsContainerController"),
			E("/Canvas/Worlds/swipeDetectorController", "SwipeDetectorController"),
			E("/Canvas/Clawbert", "WorldClawbertController"),
			E("/Canvas/Clawbert/ClawSpawnPoint"),
			E("/Canvas/StoreButton", "StoreController", "StoreButtonController"),

			// the world's sign, buttons and page dots
			E("/CanvasBottom/WorldSelectUI", "WorldSelectMachineController"),
			E("/CanvasBottom/WorldSelectUI/timeLimitedWorldTimer", "TimerBehaviour"),
			E("/CanvasBottom/WorldSelectUI/DotPages", "DotPagesController"),
			E("/CanvasCurrencies/Currencies", "@Scenes/Currencies"),

			// the popups only this scene opens
			E("/Canvas/Popups", "PopupController"),
			E(P + "PopupWorldLocked", "@Scenes/Popup", "PopupWorldLockedController"),
			E(P + "PopupWorldLocked/popup/notEnoughGemsController", "NotEnoughCoinsTextTinting"),
			E(P + "PopupCollectionContent", "@Scenes/Popup", "PopupCollectionContentController {\"pageNumberPrefab\": \"@UI/PageButton\"}"),
			E(P + "PopupCollectionContent/popup/pageButtonsContainer"),
			E(P + "PopupCollectionContent/collectionController", "CollectionController {\"collectionItemPrefab\": \"@UI/CollectionItem\"}"),   // active: the grid is built at start

		}.Concat(SharedPopups()).ToArray());
	}

	// Popups both MainScene and WorldSelectorScene hold: the store, rewards, toys, puzzles and hats, and what they open.
	static SceneEntry[] SharedPopups() => new[] {
		E(P + "PopupBlockingOverlay", "@Scenes/Popup", "PopupBlockingOverlay"),
		E(P + "PopupQuitGame", "@Scenes/Popup", "PopupQuitGameController"),
		E(P + "PopupStore", "@Scenes/Popup", "PopupStoreController"),
		E(P + "PopupStore/popup/CoinContent"),
		E(P + "PopupStore/popup/GemContent"),
		E(P + "PopupStore/popup/GemSpecialContent"),
		E(P + "PopupBuyCoins", "@Scenes/Popup", "PopupBuyCoins"),
		E(P + "PopupBuyCoins/popup/costTextTinter", "NotEnoughCoinsTextTinting"),
		E(P + "PopupGetCoin", "@Scenes/Popup", "PopupGetCoinController"),
		E(P + "PopupGetGem", "@Scenes/Popup", "PopupGetGemController"),
		E(P + "PopupGetInGameCurrency", "@Scenes/Popup", "PopupGetInGameCurrencyPopupController"),
		E(P + "PopupGetInGameCurrency/popup/ticketsController", "TicketsController"),
		E(P + "PopupGetPuzzle", "@Scenes/Popup", "PopupGetPuzzleController"),
		E(P + "PopupPuzzleGallery", "@Scenes/Popup", "PopupPuzzleGalleryController"),
		E(P + "PopupPuzzleGallery/popup/puzzlesContainer"),
		E(P + "PopupPuzzleGallery/popup/pagesContainer"),
		E(P + "PopupPuzzleGallery/popup/swipeDetector", "SwipeDetectorController"),
		E(P + "PopupCollectEgg", "@Scenes/Popup", "CollectEggController"),
		E(P + "PopupCollectEgg/popup/modalContainer", "ShowToyModalController"),
		E(P + "PopupCollectEgg/popup/rgc", "RarityGroupController"),
		E(P + "PopupCollectEgg/popup/toyImageController", "ToyImageController"),
		E(P + "PopupCollectEgg/popup/Share", "ShareScreenshotBehaviour", "NativeShare"),
		E(P + "PopupCollectEgg/popup/Share/screenShotButton"),
		E(P + "PopupFun", "@Scenes/Popup", "PopupFunController"),
		E(P + "PopupRateUS", "@Scenes/Popup", "RateUsPopupController"),
		E(P + "PopupCollectionItem", "@Scenes/Popup", "PopupCollectionItem"),
		E(P + "PopupCollectionItem/popup/rgc", "RarityGroupController"),
		E(P + "PopupCollectionItem/popup/toyImageController", "ToyImageController"),
		E(P + "PopupGetHat", "@Scenes/Popup", "PopupGetHatController"),
		E(P + "PopupConfirmBuyHat", "@Scenes/Popup", "PopupConfirmBuyHatController"),
		E(P + "PopupHatSelector", "@Scenes/Popup", "PopupHatSelectorController {\"pageNumberPrefab\": \"@UI/PageButton\"}"),
		E(P + "PopupHatSelector/popup/pageButtonsContainer"),
		E(P + "PopupHatSelector/popup/collectionController", "HatCollectionController {\"collectionItemPrefab\": \"@UI/HatItem\"}"),
		E(P + "PopupHatSelector/popup/notEnoughCurrencyController", "NotEnoughCoinsTextTinting"),
		E(P + "PopupHatSelector/popup/swipeDetectorController", "SwipeDetectorController"),
		E(P + "PopupHatSelector/popup/HatGacha", "HatGachaController"),
		E(P + "PopupHatSelector/popup/HatGacha/notEnoughCurrencyTinter", "NotEnoughCoinsTextTinting"),
		E(P + "PopupHatSelector/popup/HatGacha/Tickets", "TicketsShowController"),
	};
}
