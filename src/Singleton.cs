/*
 * Keeps one persistent object that owns game-wide settings and flags: Awake makes the first
 * instance survive scene loads and destroys duplicates, and Start runs fInit to set frame pacing
 * and audio and load values from ObscuredPrefs. Other scripts read and change state only through
 * the getters and setters, which hold values in Anti-Cheat Toolkit obscured types. The volume and
 * language setters write prefs without saving; the game data, NoAds, tutorial and game ID setters
 * save immediately; the popup flags live only in memory and are reset by fInit. Pending writes are
 * flushed when the app pauses.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Singleton : MonoBehaviour
{
    public static Singleton instance = null;

    private Singleton () { }

    int iDisplayRate;

    ObscuredFloat
        fMusicVolume, fSoundVolume;

    AudioSource AS_Music;

    ObscuredInt
        iMarket = 0 // 빌드갈 마켓
        , iLanguage // 언어
        , iCurrentData; // 현재 진행중인 게임

    private string adUnitIdBanner = string.Empty;

    ObscuredBool
        bNoAds = false // 광고제거 상품
        , bTutorial = true // 튜토리얼
        , bShowInAppPopup // 광고제거 여부 확인용
        , bShowSettingPopup // 설정 창 팝업 열림 확인용
        , bShowInfoPopup // 정보 창 팝업 열림 확인용
        , bShowTutorialPopup // 튜토리얼 창 팝업 열림 확인용
        , bShowReviewPopup; // 리뷰 창 팝업 열림 확인용

    ObscuredString sGameID; // 게임 아이디(PK)

    #region 초기화
    void Awake()
    {
        // The first instance claims the static slot; any later copy destroys its own GameObject
        // and returns before DontDestroyOnLoad.
        if(object.ReferenceEquals(instance, null))
        {
            instance = this;
        }
        else if(!object.ReferenceEquals(instance, this))
        {
            Destroy(gameObject);

            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        fInit();

        // fInit has just reset iMarket to 0, so unless NoAds was bought this picks the first
        // banner ID; market 2 would pick the second, and 3 or above would pick none.
        if(!(bool)bNoAds && (int)iMarket < 3)
        {
            if((int)iMarket == 2)
            {
                adUnitIdBanner = "YOUR_BANNER_AD_UNIT_ID_2";
            }
            else
            {
                adUnitIdBanner = "YOUR_BANNER_AD_UNIT_ID";
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            // Saving on pause keeps the unsaved volume and language writes if the app is closed
            // while in the background.
            ObscuredPrefs.Save();
        }
    }
    #endregion

    #region 함수들
    public void fInit()
    {
        // v Sync를 끈다.
        QualitySettings.vSyncCount = 0;
        // Frame 60 고정
        Application.targetFrameRate = 60;

        iMarket = 0;
        // 아이폰X 체크
        float aspectRatio = (float)Screen.width / (float)Screen.height;
        // Width/height is rounded up to two decimals and compared as text: 640x1024 gives 0.625,
        // ceil(62.5)=63, '0.63' and rate 1; 1080x1920 gives 0.5625, '0.57', matching neither, so
        // iDisplayRate keeps its previous value (0 by default).
        string sRatio = (Mathf.Ceil(aspectRatio * 100) / 100).ToString();

        if(sRatio.Equals("0.63"))
        {
            iDisplayRate = 1;
        }
        else if(sRatio.Equals("0.67"))
        {
            iDisplayRate = 2;
        }

        fMusicVolume = ObscuredPrefs.GetFloat("MusicVolume", 1f);
        fSoundVolume = ObscuredPrefs.GetFloat("SoundVolume", 1f);

        // 먼저 국가 체크를 하여 한국, 일본어권이면 각 언어 버전으로 아니면 영어로 세팅
        string sCountry = Application.systemLanguage.ToString();

        // The system language only chooses the default; a saved 'Language' pref always wins.
        if(sCountry.Equals("Korean"))
        {
            iLanguage = ObscuredPrefs.GetInt("Language", (int)Language.Korea);
        }
        else if(sCountry.Equals("Japanese"))
        {
            iLanguage = ObscuredPrefs.GetInt("Language", (int)Language.Japan);
        }
        else
        {
            iLanguage = ObscuredPrefs.GetInt("Language", (int)Language.Other);
        }

        iCurrentData = ObscuredPrefs.GetInt("CurrentData", (int)GameType.None);
        bNoAds = (ObscuredBool)ObscuredPrefs.GetBool("NoAds", false);
        bTutorial = ObscuredPrefs.GetBool("Tutorial", true);
        sGameID = ObscuredPrefs.GetString("GameID", "guest");

        bShowInAppPopup = false;
        bShowSettingPopup = false;
        bShowInfoPopup = false;
        bShowTutorialPopup = false;
        bShowReviewPopup = false;

        // Music uses the first AudioSource and ignores AudioListener.volume, so the listener
        // volume controls sound effects while music keeps its own volume.
        AS_Music = GetComponents<AudioSource>()[0];
        AS_Music.ignoreListenerVolume = true;
        AudioListener.volume = fSoundVolume;

        if(AS_Music.ignoreListenerVolume)
        {
            AS_Music.volume = fMusicVolume;
        }
    }

    public void ShowBannerAD()
    {
    }

    public void HideBannerAD()
    {
    }

    public void PlayMusic()
    {
        // The clip is chosen by scene name; in any other scene the previously set clip stays.
        if(SceneManager.GetActiveScene().name == "01.Intro" || SceneManager.GetActiveScene().name == "02.Main")
        {
            AS_Music.clip = Resources.Load<AudioClip>("Music/Main");
        }
        else if(SceneManager.GetActiveScene().name == "04.Game")
        {
            AS_Music.clip = Resources.Load<AudioClip>("Music/Game");
        }

        AS_Music.Play();
    }

    public void StopMusic()
    {
        AS_Music.Stop();
    }

    public bool IsPlayMusic()
    {
        return AS_Music.isPlaying;
    }
    #endregion

    #region Setter
    public void SetMusicVolume(ObscuredFloat fParam)
    {
        fMusicVolume = fParam;

        // Music volume is applied directly because AS_Music ignores the listener volume.
        if(AS_Music.ignoreListenerVolume)
        {
            AS_Music.volume = fMusicVolume;
        }

        ObscuredPrefs.SetFloat("MusicVolume", fMusicVolume);
    }

    public void SetSoundVolume(ObscuredFloat fParam)
    {
        fSoundVolume = fParam;

        // Sound volume goes to the global listener, scaling every source that does not ignore
        // listener volume.
        AudioListener.volume = fSoundVolume;

        ObscuredPrefs.SetFloat("SoundVolume", fSoundVolume);
    }

    public void SetLanguage(ObscuredInt iParam)
    {
        iLanguage = iParam;

        ObscuredPrefs.SetInt("Language", iLanguage);
    }

    public void SetShowInAppPopup(ObscuredBool bParam)
    {
        bShowInAppPopup = bParam;
    }

    public void SetShowSettingPopup(ObscuredBool bParam)
    {
        bShowSettingPopup = bParam;
    }

    public void SetShowInfoPopup(ObscuredBool bParam)
    {
        bShowInfoPopup = bParam;
    }

    public void SetShowTutorialPopup(ObscuredBool bParam)
    {
        bShowTutorialPopup = bParam;
    }

    public void SetShowReviewPopup(ObscuredBool bParam)
    {
        bShowReviewPopup = bParam;
    }

    public void SetCurrentData(ObscuredInt iParam)
    {
        iCurrentData = iParam;

        ObscuredPrefs.SetInt("CurrentData", iCurrentData);
        // Unlike the volume and language setters, this and the setters below save at once.
        ObscuredPrefs.Save();
    }

    public void SetNoAds(ObscuredBool bParam)
    {
        bNoAds = bParam;

        ObscuredPrefs.SetBool("NoAds", (bool)bNoAds);
        ObscuredPrefs.Save();
    }

    public void SetTutorial(ObscuredBool bParam)
    {
        bTutorial = bParam;

        ObscuredPrefs.SetBool("Tutorial", bTutorial);
        ObscuredPrefs.Save();
    }

    public void SetGameID(ObscuredString sParam)
    {
        sGameID = sParam;
        
        ObscuredPrefs.SetString("GameID", sGameID);
        ObscuredPrefs.Save();
    }
    #endregion

    #region Getter
    public ObscuredInt GetMarket()
    {
        return iMarket;
    }

    public int GetDisplayRate()
    {
        return iDisplayRate;
    }

    public ObscuredFloat GetMusicVolume()
    {
        return fMusicVolume;
    }

    public ObscuredFloat GetSoundVolume()
    {
        return fSoundVolume;
    }

    public ObscuredInt GetLanguage()
    {
        return iLanguage;
    }

    public ObscuredBool GetShowInAppPopup()
    {
        return bShowInAppPopup;
    }

    public ObscuredBool GetShowSettingPopup()
    {
        return bShowSettingPopup;
    }

    public ObscuredBool GetShowInfoPopup()
    {
        return bShowInfoPopup;
    }

    public ObscuredBool GetShowTutorialPopup()
    {
        return bShowTutorialPopup;
    }

    public ObscuredBool GetShowReviewPopup()
    {
        return bShowReviewPopup;
    }

    public ObscuredInt GetCurrentData()
    {
        return iCurrentData;
    }

    public ObscuredBool GetNoAds()
    {
        return bNoAds;
    }

    public ObscuredBool GetTutorial()
    {
        return bTutorial;
    }

    public ObscuredString GetGameID()
    {
        return sGameID;
    }
    #endregion
}
