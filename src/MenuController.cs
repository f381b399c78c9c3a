/*
 * Runs the main menu scene. Start takes the shared Singleton, hides the banner ad, starts music if
 * it is not already playing, closes the review window and shows one title per language. It also
 * hides the review and other-games buttons on some markets. Update sends Escape to the exit
 * handler only while the review-popup flag is clear. The review button sets that flag and pauses
 * time, and ReviewController clears the flag when its window closes, so only one controller reacts
 * to Escape at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

using CodeStage.AntiCheat.ObscuredTypes;

public class MenuController : MonoBehaviour
{
	private Singleton S_Singleton;
	public SoundsController SC_Sounds;

	public GameObject GO_WindowReview;

	public GameObject GO_ButtonReview;
	public GameObject GO_ButtonOtherGames;

	public GameObject GO_TitleE;
	public GameObject GO_TitleJ;
	public GameObject GO_TitleK;


	private void Start()
	{
		S_Singleton = Singleton.instance;
		
		S_Singleton.HideBannerAD();



		// This check keeps music that is already playing from being restarted when the menu
		// reloads.
		if ( !S_Singleton.IsPlayMusic() )
			S_Singleton.PlayMusic();



		GO_WindowReview.SetActive(false);
		
		// Korean and Japanese get their own titles, and every other language falls back to
		// English.
		if ( S_Singleton.GetLanguage() == eLanguageType.KOREAN )
			GO_TitleK.SetActive(true);
		else if ( S_Singleton.GetLanguage() == eLanguageType.JAPANESE )
			GO_TitleJ.SetActive(true);
		else
			GO_TitleE.SetActive(true);



		// Markets are compared by enum order, so any market declared after APPLE hides both store
		// buttons.
		if ( S_Singleton.GetMarket() > eMarket.APPLE )
		{
			GO_ButtonReview.SetActive(false);
			GO_ButtonOtherGames.SetActive(false);
		}
	}

	private void OnDestroy()
	{
		S_Singleton = null;
		SC_Sounds = null;

		GO_WindowReview = null;

		GO_ButtonReview = null;
		GO_ButtonOtherGames = null;

		GO_TitleE = null;
		GO_TitleJ = null;
		GO_TitleK = null;
	}

	private void Update()
	{
		// While the review popup is flagged, Escape is left to ReviewController, so a single press
		// does not also exit.
		if ( !S_Singleton.GetShowReviewPopup() )
		{
			if ( Input.GetKeyDown(KeyCode.Escape) )
				OnClickExit();
		}
	}

	/// <summary>
	/// 게임 플레이 버튼을 클릭하면 호출되는 함수입니다.
	/// </summary>
	public void OnClickPlay()
	{
		SC_Sounds.PlayGame();
				
		SceneManager.LoadScene("03.Loading");

        if (MiliPay.Instance != null)
        {
            MiliPay.Instance.u3dToJava_msg("100", null, null);
        }

        CallAndroidUtil.GetInstance.CallAndroid("chaping");
        Debug.Log("123123123");
    }

	/// <summary>
	/// 로딩 씬을 로드하는 구현 코루틴입니다.
	/// </summary>
	private IEnumerator CallLoading()
	{
		// WaitForSeconds counts scaled time, so this delay stalls while timeScale is 0.
		yield return new WaitForSeconds(0.5f);

		if ( S_Singleton.IsPlayMusic() )
			S_Singleton.StopMusic();
		
		SceneManager.LoadScene("03.Loading");
	}

	/// <summary>
	/// 리뷰 버튼을 클릭하면 호출되는 함수입니다.
	/// </summary>
	public void OnClickWindowReview()
	{
		// Setting timeScale to 0 pauses scaled updates under the popup. The review tweens run
		// unscaled, and ReviewController.CallbackShowOff sets the scale back to 1.
		Time.timeScale = 0.0f;
				
		SC_Sounds.PlayClick();

		S_Singleton.SetShowReviewPopup(true);
		
		GO_WindowReview.SetActive(true);
	}

	/// <summary>
	/// 다른 게임 버튼을 클릭하면 호출되는 함수입니다.
	/// </summary>
	public void OnClickOtherGames()
	{
		SC_Sounds.PlayClick();
		
		// A market matching none of these three branches opens no page.
		if ( S_Singleton.GetMarket() == eMarket.GOOGLE)
			Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
		else if ( S_Singleton.GetMarket() == eMarket.ONESTORE)
			Application.OpenURL("onestore://common/search/exampledev");
		else if ( S_Singleton.GetMarket() == eMarket.APPLE)
			Application.OpenURL("itms-apps://itunes.apple.com/developer/example-developer/idDEVELOPER_ID");
	}

	/// <summary>
	/// 종료 버튼을 클릭하면 호출되는 함수입니다.
	/// </summary>
	public void OnClickExit()
	{
		SC_Sounds.PlayClick();
        
        MiliPay.Instance.u3dToJava_exit();
    }

    public void moreGame()
    {
        CallAndroidUtil.GetInstance.CallAndroid("moreGame");
    }
    public void YinSi()
    {
        CallAndroidUtil.GetInstance.CallAndroid("YinSi");
    }

}
