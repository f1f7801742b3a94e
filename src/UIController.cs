/*
 * Drives the in-game HUD and the pause, fail and win dialogs through one static instance set in
 * Start. Endless mode shows a score counter and stage mode shows a timer, and each update writes
 * the same value to the HUD text and to its dialog copy. Dialogs freeze play by setting
 * Time.timeScale to 0 along with the GameController status, and hideMenue restores both. Retry and
 * revive first try an ad and register a finish callback that does the real work; when no ad is
 * available they call that callback directly.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIController : MonoBehaviour
{
	public static UIController instance;


	public GameObject menuDialog;
	public GameObject failDialog;
	public GameObject winDialog;

	public Text  scoreText;		//无尽模式中屏幕左上角的分数
	public GameObject scoreObjInGame;
	public Text  timeText;		//闯关模式中屏幕左上角的时间
	public GameObject timeObjInGame;
	public Text scoreTextWhenFail;		//失败后菜单中的分数
	public GameObject failMenuScoreGameObject;
	public Text gameDes;			//游戏描述UI
	public Text timeTextWhenWin;	//胜利是菜单中的时间

	void Start()
	{
		instance = this;
		Application.targetFrameRate = 60;

		initGameDes();

	}


	public void initGameDes()
	{
		GameModeData data = GameModeData.instance;
		if(data.mode == GameModeData.GameMode.endless)
		{
			gameDes.text = "无尽模式";
			scoreObjInGame.SetActive(true);
			timeObjInGame.SetActive(false);
		}
		else if(data.mode == GameModeData.GameMode.stage)
		{
			gameDes.text = "闯关模式 - " + "关卡 " + data.level;
			scoreObjInGame.SetActive(false);
			timeObjInGame.SetActive(true);
		}
	}

	public void updateScore(int score)
	{
		scoreText.text = score.ToString();
		scoreTextWhenFail.text = score.ToString();
	}

	public void updateTime(float time)
	{
		// F3 keeps three decimals, so 12.3456f shows as "12.346".
		timeText.text = time.ToString("F3");
		timeTextWhenWin.text = time.ToString("F3");
	}


	public void quit()
	{
		Application.LoadLevel("main");
	}

	public void replay()
	{
		AdsManager ad = AdsManager.instance;
		if(ad.isInterstitialValid(AdsManager.InterstitialOnRetry))
		{
			// The finish event is set before the ad is shown, so the scene reloads once the ad
			// ends.
			ad.adsFinishEvent = new AdsManager.OnAdsFinish(onAdsFinishInRetry);
			ad.interstitialAds(AdsManager.InterstitialOnRetry);
		}
		else
		{
			onAdsFinishInRetry();
		}
	}

	public void hideMenue()
	{
		menuDialog.SetActive(false);
		GameController.instance.status = GameController.GameStatus.ing;
		Time.timeScale = 1f;
	}


	public void showMenu()
	{
		menuDialog.SetActive(true);
		GameController.instance.status = GameController.GameStatus.pause;
		Time.timeScale = 0f;
	}


	public void showFailDialog()
	{
		Time.timeScale = 0f;
		GameController.instance.status = GameController.GameStatus.pause;
		failDialog.SetActive(true);

		if(GameModeData.instance.mode == GameModeData.GameMode.endless)
		{
			//如果无尽模式中死亡次数达到3，则不能复活
			if(GameController.instance.deadTimes >= 3)
			{
				failDialog.transform.FindChild("Relive").gameObject.SetActive(false);
			}
			else
			{
				failDialog.transform.FindChild("Relive").gameObject.SetActive(true);
				failDialog.transform.FindChild("Relive").FindChild("Lives").GetComponent<Text>().text = "生命 x " + (3 - GameController.instance.deadTimes);
			}
		}
		else if(GameModeData.instance.mode == GameModeData.GameMode.stage)
		{
			failDialog.transform.FindChild("Relive").gameObject.SetActive(false);
			// Stage mode keeps no score, so the score row on the fail dialog is hidden.
			failMenuScoreGameObject.SetActive(false);
		}
	}


	public void showWinDialog()
	{
		Time.timeScale = 0f;
		GameController.instance.status = GameController.GameStatus.win;
		winDialog.SetActive(true);
	}


	public void goStageModeMenu()
	{
		AdsManager ad = AdsManager.instance;
		if(ad.isInterstitialValid(AdsManager.InterstitialOnWin))
		{
			// The scene load follows at once, with no finish callback registered.
			ad.interstitialAds(AdsManager.InterstitialOnWin);
		}

		Application.LoadLevel("stage_mode_menu");
	}

	public void revive()
	{
		AdsManager ad = AdsManager.instance;
		// A rewarded video is tried first, then the revive interstitial; with neither, the player
		// revives at once.
		if(ad.isRewardedVideoValid())
		{
			ad.adsFinishEvent = new AdsManager.OnAdsFinish(onAdsFinishInRevive);
			ad.rewardedVideo();
		}
		else if(ad.isInterstitialValid(AdsManager.InterstitialOnRevice))
		{
			ad.adsFinishEvent = new AdsManager.OnAdsFinish(onAdsFinishInRevive);
			ad.interstitialAds(AdsManager.InterstitialOnRevice);
		}
		else
		{
			onAdsFinishInRevive();
		}
	}


	public void onAdsFinishInRetry()
	{
		Application.LoadLevel("game");
	}

	public void onAdsFinishInRevive()
	{
		// Closing the fail dialog in the callback lets the ad and no-ad paths share it.
		failDialog.SetActive(false);
		GameController.instance.revive();
	}
}
