// The build's scene table: each scene the game loads, with the objects and components it holds (one line per entry).
// Entry forms: see the comment at the top of stubs/UnityEngine/Host.cs.
using static UnityEngine.StandIn.Host;

public static class Scenes
{
	public static void Register()
	{
		RegisterScene("SplashScene", 0,
			E("/Canvas/Splash", "SplashController"),
			E("/Canvas/Splash/PopupFreeSpace", "PopupFreeDiskSpaceController"),
			Off("/Canvas/Splash/PopupFreeSpace/popup"));
		RegisterScene("LoadingScene", 1,
			E("/LoadingScene", "LoadingSceneManager"));
		RegisterScene("LoadingAnimationScene", 2,
			E("/LoadingAnimation", "LoadingAnimationController"),
			E("/LoadingAnimation/transitionController", "PopupLoadingTransitionController"));
		RegisterScene("MainScene", 3,
			E("/GameController", "GameController"));
		RegisterScene("WorldSelectorScene", 4,
			E("/GameMimicController", "GameMimicController"));
	}
}
