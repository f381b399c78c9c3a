using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// 로딩을 구현합니다.
/// </summary>
public class LoadingController : MonoBehaviour
{
    /// <summary>
	/// 게임 매니저 레퍼런스입니다.
	/// </summary>
	private Singleton S_Singleton;

    /// <summary>
	/// UI 슬라이더 인스펙터 할당 레퍼런스입니다.
	/// </summary>
	public Slider Sli_Loading;

    /// <summary>
	/// 초기화 함수입니다.
	/// </summary>
	private void Start()
    {
        S_Singleton = Singleton.instance;
        
        // Started by name, so renaming Loading without updating this string silently skips the
        // load.
        StartCoroutine("Loading");
    }

    /// <summary>
	/// 파괴 함수입니다.
	/// </summary>
	private void OnDestroy()
    {
        S_Singleton = null;

        Sli_Loading = null;
    }

    /// <summary>
	/// 로딩 구현 코루틴입니다.
	/// </summary>
	private IEnumerator Loading()
    {
        float fProgress = 0.0f;

		AsyncOperation AO_Loading = SceneManager.LoadSceneAsync("04.Game");
        // Holding activation keeps the load stuck at progress 0.9 until the bar is filled, so the
        // player sees the bar reach full first.
        AO_Loading.allowSceneActivation = false;

        while (!AO_Loading.isDone)
        {
            // Progress only reaches 0.9 while activation is held, so dividing by 0.9 maps it onto
            // 0..1; for example 0.45 shows as 0.5.
            fProgress = Mathf.Clamp01(AO_Loading.progress / 0.9f);
            Sli_Loading.value = fProgress;

            // With activation held, progress stops at exactly 0.9, which is the signal that
            // loading finished and the scene may switch.
            if (AO_Loading.progress == 0.9f)
            {
                Sli_Loading.value = 1.0f;

                AO_Loading.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
