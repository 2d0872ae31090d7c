// Stand-in for the game's AdMob wrapper: it shows no ad and logs which one was asked for.
using UnityEngine;

public class AdmobScript
{
	public static readonly AdmobScript Instance = new AdmobScript();
	static void Ask(string ad) => Debug.Log("AdMob: " + ad);
	public void AdmobBannerTopCenter() => Ask("banner top center");
	public void showPauseAdd() => Ask("pause");
	public void showMidScene1Add() => Ask("mid scene 1");
	public void showMidScene2Add() => Ask("mid scene 2");
	public void showFailAdd() => Ask("fail");
	public void showSuccessAdd() => Ask("success");
	public void showMainMenuAdd() => Ask("main menu");
	public void showSelectionAdd() => Ask("selection");
	public void showStoreSceneAdd() => Ask("store scene");
	public void showFinalAdd() => Ask("final");
}
