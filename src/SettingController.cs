/*
 * Runs the settings popup: it copies music volume, sound volume and language from the shared
 * Singleton into two sliders and a dropdown, sends each change back through Singleton setters, and
 * relabels its texts per language. Closing plays a click, flushes PlayerPrefs, then shrinks and
 * fades the window before CallbackShowOff restores Time.timeScale and clears Singleton's settings
 * flag. A coupon code is checked locally, then a coroutine sends it with a game ID to a web
 * service and reports the outcome through InfoController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingController : MonoBehaviour
{
    Singleton S_Singleton;

    public SoundsController SC_Sounds;

    public InfoController IC_Info;

    public GameObject
        GO_Panel, GO_Window;

    float
        fMusicVolume, fSoundVolume;

    public Text
        Txt_Music, Txt_Sound, Txt_Language, Txt_Coupon, Txt_CouponValue;

    public Slider
        S_MusicVolume, S_SoundVolume;

    public Dropdown
        D_Language;

    /// <summary>
    /// Blocks a second coupon request; it is cleared by each early return in OnClickCoupon and at
    /// the end of UsingCoupon.
    /// </summary>
    bool
        bCouponInput;

    public string sCouponKey = "YOUR_COUPON_KEY";

    // Use this for initialization
    void Start ()
    {
        S_Singleton = Singleton.instance;

        // Needs Singleton's fInit to have loaded the stored values first.
        LoadConfig();
    }

    private void OnDestroy()
    {
        S_Singleton = null;

        SC_Sounds = null;

        IC_Info = null;

        GO_Panel = null;
        GO_Window = null;

        S_MusicVolume = null;
        S_SoundVolume = null;

        Txt_Music = null;
        Txt_Sound = null;
        Txt_Language = null;
        Txt_Coupon = null;
        Txt_CouponValue = null;
    }

    void OnEnable()
    {
        GO_Panel.SetActive(true);
    }

    void OnDisable()
    {
        GO_Panel.SetActive(false);
    }

    void Update()
    {
        // Escape closes this only while the settings flag is set and the info popup is not shown.
        if(S_Singleton.GetShowSettingPopup() && !S_Singleton.GetShowInfoPopup() && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickClose();
        }
    }

    void LoadConfig()
    {
        fMusicVolume = S_Singleton.GetMusicVolume();
        S_MusicVolume.value = fMusicVolume;

        fSoundVolume = S_Singleton.GetSoundVolume();
        S_SoundVolume.value = fSoundVolume;

        D_Language.value = S_Singleton.GetLanguage();

        SetLanguage();
    }

    void SetLanguage()
    {
        int iLanguage = S_Singleton.GetLanguage();

        // Any value other than Korea or Japan, Language.Other included, gets the last set of
        // labels.
        if(iLanguage == (int)Language.Korea)
        {
            Txt_Music.text = "음악";
            Txt_Sound.text = "효과음";
            Txt_Language.text = "언어";
            Txt_Coupon.text = "쿠폰";
        }
        else if(iLanguage == (int)Language.Japan)
        {
            Txt_Music.text = "音楽";
            Txt_Sound.text = "効果音";
            Txt_Language.text = "言語";
            Txt_Coupon.text = "クーポン";
        }
        else
        {
            Txt_Music.text = "音乐";
            Txt_Sound.text = "音效";
            Txt_Language.text = "语言";
            Txt_Coupon.text = "Coupon";
        }
    }

    public void OnChangeLanguage(int iParam)
    {
        // 언어 설정 바꾸기
        S_Singleton.SetLanguage(iParam);

        SetLanguage();
    }

    public void Slider_MusicVolume()
    {
        fMusicVolume = S_MusicVolume.value;

        S_Singleton.SetMusicVolume(fMusicVolume);
    }

    public void Slider_SoundVolume()
    {
        fSoundVolume = S_SoundVolume.value;

        S_Singleton.SetSoundVolume(fSoundVolume);
    }

    public void OnClickClose()
    {
        SC_Sounds.PlayClick();

        PlayerPrefs.Save();

        // Both 0.4 s tweens use SetUpdate(true), so they run on unscaled time and finish even at
        // Time.timeScale 0; only the fade's OnComplete calls CallbackShowOff.
        GO_Window.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack).SetUpdate(true);
        GO_Window.GetComponent<Image>().DOFade(0f, 0.4f).SetEase(Ease.Linear).OnComplete(CallbackShowOff).SetUpdate(true);

        Debug.Log("123123123");
    }

    public void CallbackShowOff()
    {
        Time.timeScale = 1f;

        S_Singleton.SetShowSettingPopup(false);

        GO_Window.SetActive(false);
    }

    public void OnClickCoupon()
    {
        if(bCouponInput) { return; }

        bCouponInput = true;

        SC_Sounds.PlayClick();

        // Normalizing comes first: ' abcde12345 ' becomes 'ABCDE12345', which passes the
        // 10-character check.
        string sCouponValue = Txt_CouponValue.text.ToUpper().Trim();

        if(sCouponValue.Length != 10)
        {
            IC_Info.CouponInputFail((int)CouponInput.INPUT);

            bCouponInput = false;

            return;
        }

        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            IC_Info.CouponInputFail((int)CouponInput.INTERNET);

            bCouponInput = false;

            return;
        }        

        // The coroutine is started by name, so UsingCoupon must keep this exact name and its
        // single string parameter.
        StartCoroutine("UsingCoupon", sCouponValue);

        Debug.Log("123123123");
    }

    IEnumerator UsingCoupon(string sCouponValue)
    {
        string sGameId = S_Singleton.GetGameID();
        // An ID that is not 8 characters long, like the default 'guest', is replaced by a random
        // one and saved, so later requests reuse it.
        if(sGameId.Length != 8)
        {
            sGameId = GetRandomString(8);            
            S_Singleton.SetGameID(sGameId);
        }

        string sUrl = "http://couponsystems.kr/api/UseCoupon.php?key=" + sCouponKey + "&coupon=" + sCouponValue + "&id=" + sGameId;

        WWW www = new WWW(sUrl);
        // The coroutine waits here for the response; a non-null error goes to CouponAccessFail.
        yield return www;

        if(www.error == null)
        {
            CouponData _Data = CouponData.valueOf(www.text);

            // On success the first item's code picks the CouponItem reward, and a code outside
            // Coupon1 to Coupon7 triggers no callback; otherwise the server's error code goes to
            // CouponFail.
            if(_Data.result)
            {
                if(_Data.items[0].item_code == "Coupon1")
                {
                    IC_Info.CouponSuccess((int)CouponItem.MEAT);
                }
                else if(_Data.items[0].item_code == "Coupon2")
                {
                    IC_Info.CouponSuccess((int)CouponItem.SALMON);
                }
                else if(_Data.items[0].item_code == "Coupon3")
                {
                    IC_Info.CouponSuccess((int)CouponItem.SHRIMP);
                }
                else if(_Data.items[0].item_code == "Coupon4")
                {
                    IC_Info.CouponSuccess((int)CouponItem.LARD);
                }
                else if(_Data.items[0].item_code == "Coupon5")
                {
                    IC_Info.CouponSuccess((int)CouponItem.EXTENDED);
                }
                else if(_Data.items[0].item_code == "Coupon6")
                {
                    IC_Info.CouponSuccess((int)CouponItem.EXTENDED_Next);
                }
                else if(_Data.items[0].item_code == "Coupon7")
                {
                    IC_Info.CouponSuccess((int)CouponItem.HOTPOT_INGREDIENT);
                }
            }
            else
            {
                IC_Info.CouponFail(_Data.error_code);
            }
        }
        else
        {
            IC_Info.CouponAccessFail();
        }

        bCouponInput = false;
    }

    string GetRandomString(int sizeOfRandomString)
    {
        // Starting from null works because concatenation treats null as empty, though a size of 0
        // returns null. Each position flips between a lowercase letter (Range 97 to 123 excludes
        // 123, so 'a' to 'z') and a digit 0 to 9, e.g. 'k3q70bza'.
        string characters = null;

        for(int i = 0; i < sizeOfRandomString; i++)
        {
            if(UnityEngine.Random.Range(0, 2) == 0)
            {
                int num = Random.Range(97, 123);

                characters += ((char)num);
            }
            else
            {
                characters += UnityEngine.Random.Range(0, 10);
            }
        }

        return characters;
    }    
}
