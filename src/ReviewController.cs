using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using DG.Tweening;

/// <summary>
/// 리뷰 창을 생성하는 클래스입니다.
/// </summary>
public class ReviewController : MonoBehaviour
{
	private Singleton S_Singleton;
	public SoundsController SC_Sounds;

	public GameObject GO_Panel;
	
	public GameObject GO_Window;

	public Text Txt_ReviewText;

	/// <summary>
	/// This flag delays opening the store until the window is disabled, which is after the close
	/// animation finishes.
	/// </summary>
	private bool bReview = false;


	
	private void Start()
	{
		S_Singleton = Singleton.instance;
		
		InitLanguage();
	}

	/// <summary>
	/// The backing panel follows this object's active state, so it appears and disappears with the
	/// popup.
	/// </summary>
	private void OnEnable()
	{
		GO_Panel.SetActive(true);
	}

	private void OnDisable()
	{
		GO_Panel.SetActive(false);

		// The store opens only after the review button was used, and the flag resets so a later
		// plain close does not open it.
		if ( bReview )
		{
			Review();
			
			bReview = false;
		}
	}

	void Update()
	{
		// Escape is handled only while the popup is marked shown, which matches the check in
		// MenuController so the two never react to the same press.
		if ( S_Singleton.GetShowReviewPopup() )
		{
			if ( Input.GetKeyDown(KeyCode.Escape) )
				OnClickClose();
		}
	}

	private void InitLanguage()
	{
		if ( S_Singleton.GetLanguage() == eLanguageType.KOREAN )
			Txt_ReviewText.text = "파스텔 걸을 즐겨 주셔서 감사합니다.\n\n" +
									"게임 리뷰를 해 주시면 더욱 재미있는 게임을 만들 수 있습니다.";
		else if ( S_Singleton.GetLanguage() == eLanguageType.JAPANESE )
			Txt_ReviewText.text = "「パステルガール」を楽しんでいただき有難うございました。\n\n" +
									"レビューを書いていただけると嬉しいです。";
		else
			Txt_ReviewText.text = "Thank you for enjoying 'Pastel Girl'.\n\n" +
									"We can make more fun game if you write review the game.";
	}

	/// <summary>
	/// 화면에 보이지 않게 하는 함수입니다.
	/// </summary>
	public void CallbackShowOff()
	{
		// This undoes the pause set in MenuController.OnClickWindowReview. It must run before
		// gameplay can resume.
		Time.timeScale = 1.0f;

		S_Singleton.SetShowReviewPopup(false);

		// The close tweens leave the window shrunk and faded out, so both are set back for the next open.
		GO_Window.transform.localScale = Vector3.one;
		Image imgWindow = GO_Window.GetComponent<Image>();
		imgWindow.color = new Color(imgWindow.color.r, imgWindow.color.g, imgWindow.color.b, 1.0f);

		// Disabling the window triggers OnDisable, which opens the store when bReview is set.
		GO_Window.SetActive(false);
	}

	/// <summary>
	/// 리뷰 버튼을 클릭하면 호출되는 함수입니다.
	/// </summary>
	public void OnClickReview()
	{
		SC_Sounds.PlayClick();

		bReview = true;

		// SetUpdate(true) lets both tweens run while timeScale is 0. Without it the popup would
		// never close. Only the fade calls CallbackShowOff, and both tweens last 0.4s.
		GO_Window.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack).SetUpdate(true);
		GO_Window.GetComponent<Image>().DOFade(0.0f, 0.4f).SetEase(Ease.Linear).OnComplete(CallbackShowOff).SetUpdate(true);
	}

	/// <summary>
	/// 리뷰를 작성하기 위해 외부 스토어를 여는 함수입니다.
	/// </summary>
	private void Review()
	{
		// No store is opened for markets other than Google or Apple.
		if ( S_Singleton.GetMarket() == eMarket.GOOGLE )
			Application.OpenURL("market://details?id=com.example.pastel");
		else if ( S_Singleton.GetMarket() == eMarket.APPLE )
			Application.OpenURL("itms-apps://itunes.apple.com/app/idAPP_ID");
	}

	/// <summary>
	/// 닫기 버튼을 클릭하면 호출되는 함수입니다.
	/// </summary>
	public void OnClickClose()
	{
		SC_Sounds.PlayClick();

		GO_Window.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack).SetUpdate(true);
		GO_Window.GetComponent<Image>().DOFade(0.0f, 0.4f).SetEase(Ease.Linear).OnComplete(CallbackShowOff).SetUpdate(true);
	}
}
