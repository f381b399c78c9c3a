using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class IntroController : MonoBehaviour
{
	/// <summary>
	/// 게임 매니저 레퍼런스입니다.
	/// </summary>
	private Singleton S_Singleton;

	/// <summary>
	/// 로딩 오브젝트 인스펙터 할당 레퍼런스입니다.
	/// </summary>
	public GameObject GO_LoadingText;

	/// <summary>
	/// 초기화 함수입니다.
	/// </summary>
	private void Start()
	{
        // Singleton.instance is read here rather than in Awake, so it must already exist when this
        // scene's Start runs.
        S_Singleton = Singleton.instance;
		S_Singleton.PlayMusic();

		if (GO_LoadingText.activeSelf)
			GO_LoadingText.SetActive(false);
	}

	/// <summary>
	/// 파괴 함수입니다.
	/// </summary>
	private void OnDestroy()
	{
        S_Singleton = null;
		GO_LoadingText = null;
	}

	/// <summary>
	/// 메인 씬으로 이동하는 함수입니다.
	/// </summary>
	public void CallbackShowLoading()
	{
		// Started by name, so the string must keep matching the coroutine's method name or nothing
		// runs.
		StartCoroutine("ShowLoading");
	}

	/// <summary>
	/// 메인 씬으로 이동하는 구현 코루틴입니다.
	/// </summary>
	private IEnumerator ShowLoading()
	{
		// The loading text is shown before the async load begins and stays visible until the scene
		// switches.
		GO_LoadingText.SetActive(true);
		yield return SceneManager.LoadSceneAsync("02.Main");
	}
}
