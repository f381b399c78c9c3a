/*
 * Drives one modal popup that shows localized messages and, for a few confirmations, holds the
 * chosen action until this component is disabled. Each message method raises the Singleton's popup
 * flag, activates GO_Window, tweens it in, enables the buttons it needs, and picks Korean,
 * Japanese or fallback text from the Singleton's language; several also pause the game with
 * Time.timeScale = 0. Button handlers record a choice in iWarning or a bool flag, then
 * OnClickClose or OnClickWarning tween the window out and CallbackShowOff restores time, clears
 * the flag and hides the window. OnDisable then calls GameController or SaveLoadController for any
 * recorded choice and resets it. Coupon results can also grant purchases through InAppController.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InfoController : MonoBehaviour
{
    /// <summary>
    /// Read for the UI language and for the popup-shown flag; every message method sets the flag to
    /// true, CallbackShowOff sets it to false, and Update checks it before handling Escape.
    /// </summary>
    Singleton S_Singleton;

    public SoundsController SC_Sounds;

    /// <summary>
    /// GO_Panel is shown while this component is enabled and hidden again in OnDisable; GO_Window
    /// is the box that the message methods activate and animate and that CallbackShowOff
    /// deactivates.
    /// </summary>
    public GameObject GO_Panel;   
    public GameObject GO_Window;

    /// <summary>
    /// Okay goes with informational messages; Accept is shown only by Warning; Cancel is shown by
    /// Warning and by the delete and overwrite confirmations.
    /// </summary>
    public GameObject GO_ButtonOkay;
    public GameObject GO_ButtonAccept;
    public GameObject GO_ButtonCancel;

    /// <summary>
    /// Shown only by DeleteAllItems, DeleteSave and SaveOverwrite respectively, each together with
    /// Cancel.
    /// </summary>
    public GameObject GO_ButtonDeleteAllItems;
    public GameObject GO_ButtonDeleteSave;
    public GameObject GO_ButtonOverwrite;

    public Text Txt_Info;

    public GameController GC_Controller;

    public InAppController IAP_Controller;
    public SaveLoadController SL_Controller;

    /// <summary>
    /// Pending decision from Warning: -1 means none. OnDisable calls Init for 0 and Exit for 1,
    /// does nothing for any other value, then resets it to -1. OnClickClose clears it, so it
    /// survives only when the window is closed through OnClickWarning.
    /// </summary>
    int iWarning = -1;

    /// <summary>
    /// Confirmed actions waiting for OnDisable, set by OnClickDeleteAllItems, OnClickDeleteSaveData
    /// and OnClickOverwrite. OnClickClose does not clear them; OnDisable clears each one after
    /// acting on it, so an action runs at most once per confirmation.
    /// </summary>
    bool bDeleteAllItem;
    bool bDeleteSave;
    bool bOverWrite;

    /// <summary>
    /// Hiding all six buttons here lets each message method turn on only the ones it needs. Buttons
    /// are hidden again only in OnDisable, so a message shown while this component stays enabled
    /// keeps any buttons an earlier message turned on.
    /// </summary>
    private void Awake()
    {
        S_Singleton = Singleton.instance;

        this.GO_ButtonOkay.SetActive(false);
        this.GO_ButtonAccept.SetActive(false);
        this.GO_ButtonCancel.SetActive(false);

        this.GO_ButtonDeleteAllItems.SetActive(false);
        this.GO_ButtonDeleteSave.SetActive(false);
        this.GO_ButtonOverwrite.SetActive(false);
    }

    /// <summary>
    /// Only drops references; the scene objects themselves are left alone.
    /// </summary>
    private void OnDestroy()
    {
        S_Singleton = null;
        SC_Sounds = null;

        GO_Panel = null;
        GO_Window = null;

        GO_ButtonOkay = null;
        GO_ButtonAccept = null;
        GO_ButtonCancel = null;

        GO_ButtonDeleteAllItems = null;
        GO_ButtonDeleteSave = null;
        GO_ButtonOverwrite = null;

        Txt_Info = null;

        GC_Controller = null;

        IAP_Controller = null;
        SL_Controller = null;
    }

    void OnEnable()
    {
        this.GO_Panel.SetActive(true);
    }

    void OnDisable()
    {
        // Everything is hidden first, then the recorded choices are carried out in a fixed order:
        // Init or Exit from iWarning, then item deletion, save deletion and saving. This method
        // runs when the component is disabled; CallbackShowOff deactivating GO_Window triggers it
        // only if this component sits on GO_Window or one of its children.
        this.GO_Panel.SetActive(false);

        this.GO_ButtonOkay.SetActive(false);
        this.GO_ButtonAccept.SetActive(false);
        this.GO_ButtonCancel.SetActive(false);

        this.GO_ButtonDeleteAllItems.SetActive(false);
        this.GO_ButtonDeleteSave.SetActive(false);
        this.GO_ButtonOverwrite.SetActive(false);

        // Example: Warning(1) followed by OnClickWarning leaves iWarning at 1, so Exit is called
        // here; Warning(1) followed by OnClickClose resets it to -1 first, so nothing is called.
        if (this.iWarning == 0)
        {
            this.GC_Controller.Init();
        }
        else if (this.iWarning == 1)
        {
            this.GC_Controller.Exit();
        }

        // Reset so a later disable with no new Warning does not repeat Init or Exit.
        this.iWarning = -1;


        // The three flags are checked independently, so if more than one was set before a disable,
        // every matching action runs in this order.
        if (this.bDeleteAllItem)
        {
            this.GC_Controller.DeleteAllItems();
        }
        this.bDeleteAllItem = false;
        

        if (this.bDeleteSave)
        {
            this.SL_Controller.DeleteData();
        }
        this.bDeleteSave = false;

        if (this.bOverWrite)
        {
            this.SL_Controller.SaveData();
        }
        bOverWrite = false;
    }

    /// <summary>
    /// Update keeps running while Time.timeScale is 0, so Escape still closes a message that paused
    /// the game. Escape has the same effect as the close button, including clearing iWarning.
    /// </summary>
    void Update()
    {
        if (this.S_Singleton.GetShowInfoPopup() == true)
        {
            if (Input.GetKeyDown(KeyCode.Escape) == true)
            {
                OnClickClose();
            }
        }
    }

    /// <summary>
    /// Cancel and OK path: clearing iWarning here means a Warning dismissed this way never reaches
    /// Init or Exit. SetUpdate(true) puts the tweens on unscaled time, so they play even while the
    /// game is paused. Only the fade carries the OnComplete, so CallbackShowOff runs when that 0.4
    /// s fade ends.
    /// </summary>
    public void OnClickClose()
    {
        this.SC_Sounds.PlayClick();

        this.iWarning = -1;

        this.GO_Window.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack).SetUpdate(true);
        this.GO_Window.GetComponent<Image>().DOFade(0f, 0.4f).SetEase(Ease.Linear).OnComplete(CallbackShowOff).SetUpdate(true);
        Debug.Log("123123123");
    }

    /// <summary>
    /// Always sets the time scale back to 1, including after messages that never paused the game.
    /// Clearing the popup flag stops Update from reacting to Escape.
    /// </summary>
    public void CallbackShowOff()
    {
        Time.timeScale = 1f;

        this.S_Singleton.SetShowInfoPopup(false);

        this.GO_Window.SetActive(false);
    }

    /// <summary>
    /// Accept path for Warning: the same closing animation as OnClickClose, but iWarning is kept,
    /// so OnDisable acts on it.
    /// </summary>
    public void OnClickWarning()
    {
        this.SC_Sounds.PlayClick();

        this.GO_Window.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(0f, 0.4f).SetEase(Ease.Linear).OnComplete(CallbackShowOff).SetUpdate(true);
        Debug.Log("123123123");
    }

    /// <summary>
    /// Informational message with only the OK button; it pauses the game and records no pending
    /// action.
    /// </summary>
    public void FailDelete()
    {
        this.S_Singleton.SetShowInfoPopup(true);

        this.SC_Sounds.PlayWarning();

        Time.timeScale = 0f;

        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonOkay.SetActive(true);

        // The language picks the text: Korean and Japanese have their own, and any other language
        // uses the last branch.
        int iLanguage = this.S_Singleton.GetLanguage();
        if (iLanguage == eLanguageType.KOREAN)
        {
            this.Txt_Info.text = "앞머리, 표정, 배경은 제거할 수 없습니다.";
        }
        else if (iLanguage == eLanguageType.JAPANESE)
        {
            this.Txt_Info.text = "前髪、表情、背景は削除できません。";
        }
        else
        {
            this.Txt_Info.text = "刘海、表情和背景不能删除.";
        }
    }
    /// <summary>
    /// iParam 2 and 3 set identical text. Any other value still shows the window and OK button but
    /// leaves Txt_Info holding whatever text it had before.
    /// </summary>
    public void newWarning(int iParam)
    {
        this.S_Singleton.SetShowInfoPopup(true);

        this.SC_Sounds.PlayWarning();

        Time.timeScale = 0f;

        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonOkay.SetActive(true);

        int iLanguage = this.S_Singleton.GetLanguage();
        if (iParam == 2)
        {
            if (iLanguage == eLanguageType.KOREAN)
            {
                this.Txt_Info.text = "앞머리, 표정, 배경은 제거할 수 없습니다.";
            }
            else if (iLanguage == eLanguageType.JAPANESE)
            {
                this.Txt_Info.text = "前髪、表情、背景は削除できません。";
            }
            else
            {
                this.Txt_Info.text = "恭喜您 ! 成功解锁稀有物品 ! ";
            }
        }
        if (iParam == 3)
        {
            if (iLanguage == eLanguageType.KOREAN)
            {
                this.Txt_Info.text = "앞머리, 표정, 배경은 제거할 수 없습니다.";
            }
            else if (iLanguage == eLanguageType.JAPANESE)
            {
                this.Txt_Info.text = "前髪、表情、背景は削除できません。";
            }
            else
            {
                this.Txt_Info.text = "恭喜您 ! 成功解锁稀有物品 ! ";
            }
        }
    }

    /// <summary>
    /// Confirmation with Accept and Cancel; it plays the click sound instead of the warning sound.
    /// iParam is stored in iWarning for OnDisable, so only 0 and 1 lead to an action; 2 changes the
    /// text only. Values above 2 keep the previous text but are still stored.
    /// </summary>
    public void Warning(int iParam)
    {
        this.S_Singleton.SetShowInfoPopup(true);

        this.SC_Sounds.PlayClick();

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        Time.timeScale = 0f;

        this.GO_Window.SetActive(true);

        this.GO_ButtonAccept.SetActive(true);
        this.GO_ButtonCancel.SetActive(true);




        // Stored before the text is chosen, so even a value with no matching text is remembered
        // until the window closes.
        this.iWarning = iParam;

        int iLanguage = this.S_Singleton.GetLanguage();
        if (iParam == 0)
        {
            if (iLanguage == eLanguageType.KOREAN)
            {
                this.Txt_Info.text = "저장되지 않은 데이터는 모두 삭제됩니다.\n초기화 하겠습니까?";
            }
            else if (iLanguage == eLanguageType.JAPANESE)
            {
                this.Txt_Info.text = "セーブしてないデータは全て削除されます。\n初期化しますか？";
            }
            else
            {
                this.Txt_Info.text = "任何未保存的数据将被删除。\n要初始化吗";
            }
        }
        else if (iParam == 1)
        {
            if (iLanguage == eLanguageType.KOREAN)
            {
                this.Txt_Info.text = "저장되지 않은 데이터는 모두 삭제됩니다.\n게임을 종료하겠습니까?";
            }
            else if (iLanguage == eLanguageType.JAPANESE)
            {
                this.Txt_Info.text = "セーブしてないデータは全て削除されます。\nゲームを終了しますか？";
            }
            else
            {
                this.Txt_Info.text = "任何未保存的数据将被删除.\n你确定要退出游戏吗?";
            }
        }
        else if (iParam == 2)
        {
            if (iLanguage == eLanguageType.KOREAN)
            {
                this.Txt_Info.text = "저장되지 않은 데이터는 모두 삭제됩니다.\n초기화 하겠습니까?";
            }
            else if (iLanguage == eLanguageType.JAPANESE)
            {
                this.Txt_Info.text = "セーブしてないデータは全て削除されます。\n初期化しますか？";
            }
            else
            {
                this.Txt_Info.text = "确认使用稀有物品么?";
            }
        }
    }

    /// <summary>
    /// Appends the limit after a blank line. For example, iMaxCount 30 gives the localized "maximum
    /// reached" line, an empty line, then "30".
    /// </summary>
    public void LimitItemMaxcount(int iMaxCount)
    {
        this.S_Singleton.SetShowInfoPopup(true);

        this.SC_Sounds.PlayWarning();

        Time.timeScale = 0f;

        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonOkay.SetActive(true);

        int iLanguage = this.S_Singleton.GetLanguage();
        if (iLanguage == eLanguageType.KOREAN)
        {
            this.Txt_Info.text = "아이템 개수가 최대입니다.\n\n" + iMaxCount.ToString();
        }
        else if (iLanguage == eLanguageType.JAPANESE)
        {
            this.Txt_Info.text = "アイテムの数が最大です。\n\n" + iMaxCount.ToString();
        }
        else
        {
            this.Txt_Info.text = "Maximum number of items reaches.\n\n" + iMaxCount.ToString();
        }
    }

    /// <summary>
    /// iParam only picks the wording: 0 for other items, 1 for speech bubbles, 2 for letters, and
    /// any other value keeps the old text. Confirming calls GC_Controller.DeleteAllItems() with no
    /// argument, so the choice of iParam does not reach the deletion itself.
    /// </summary>
    public void DeleteAllItems(int iParam)
    {
        this.S_Singleton.SetShowInfoPopup(true);

        Time.timeScale = 0f;

        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        // Confirming goes through OnClickDeleteAllItems, which sets bDeleteAllItem; Cancel leaves
        // the flag false, so nothing is deleted.
        this.GO_ButtonDeleteAllItems.SetActive(true);
        this.GO_ButtonCancel.SetActive(true);



        int iLanguage = this.S_Singleton.GetLanguage();
        if (iParam == 0)
        {
            if (iLanguage == eLanguageType.KOREAN)
            {
                this.Txt_Info.text = "모든 기타 아이템들을 삭제하겠습니까?";
            }
            else if (iLanguage == eLanguageType.JAPANESE)
            {
                this.Txt_Info.text = "すべてのその他のアイテムを削除しますか？";
            }
            else
            {
                this.Txt_Info.text = "您确定要删除所有项目吗?";
            }
        }
        else if (iParam == 1)
        {
            if (iLanguage == eLanguageType.KOREAN)
            {
                this.Txt_Info.text = "모든 말풍선을 삭제하겠습니까?";
            }
            else if (iLanguage == eLanguageType.JAPANESE)
            {
                this.Txt_Info.text = "すべての吹き出しを削除しますか？";
            }
            else
            {
                this.Txt_Info.text = "您确定要删除所有语音气泡吗?";
            }
        }
        else if (iParam == 2)
        {
            if (iLanguage == eLanguageType.KOREAN)
            {
                this.Txt_Info.text = "모든 글자를 삭제하겠습니까?";
            }
            else if (iLanguage == eLanguageType.JAPANESE)
            {
                this.Txt_Info.text = "すべての文字を削除しますか？";
            }
            else
            {
                this.Txt_Info.text = "您确定要删除所有的字母吗?";
            }
        }
    }

    /// <summary>
    /// Confirming sets bDeleteSave through OnClickDeleteSaveData, and SL_Controller.DeleteData runs
    /// in OnDisable; cancelling deletes nothing.
    /// </summary>
    public void DeleteSave()
    {
        this.S_Singleton.SetShowInfoPopup(true);

        Time.timeScale = 0f;

        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonDeleteSave.SetActive(true);
        this.GO_ButtonCancel.SetActive(true);


        int iLanguage = this.S_Singleton.GetLanguage();
        if (iLanguage == eLanguageType.KOREAN)
        {
            this.Txt_Info.text = "데이터를 삭제하겠습니까?";
        }
        else if (iLanguage == eLanguageType.JAPANESE)
        {
            this.Txt_Info.text = "データを削除しますか？";
        }
        else
        {
            this.Txt_Info.text = "您确定要删除选中数据吗?";
        }
    }

    /// <summary>
    /// Shown when saved data already exists. Confirming sets bOverWrite, and SL_Controller.SaveData
    /// runs in OnDisable; cancelling leaves the existing save untouched.
    /// </summary>
    public void SaveOverwrite()
    {
        this.S_Singleton.SetShowInfoPopup(true);

        Time.timeScale = 0f;

        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_ButtonOverwrite.SetActive(true);

        this.GO_ButtonCancel.SetActive(true);
        int iLanguage = this.S_Singleton.GetLanguage();
        if (iLanguage == eLanguageType.KOREAN)
        {
            this.Txt_Info.text = "저장된 데이터가 있습니다.\n덮어쓰겠습니까?";
        }
        else if (iLanguage == eLanguageType.JAPANESE)
        {
            this.Txt_Info.text = "セーブされているデータがあります。\n上書きしますか？";
        }
        else
        {
            this.Txt_Info.text = "已有一个保存的数据，确定覆盖吗?";
        }
    }

    /// <summary>
    /// The flag is set before OnClickClose, and OnClickClose resets only iWarning, so the deletion
    /// still runs when OnDisable fires.
    /// </summary>
    public void OnClickDeleteAllItems()
    {
        this.bDeleteAllItem = true;

        this.OnClickClose();
        Debug.Log("123123123");
    }

    /// <summary>
    /// Same pattern as OnClickDeleteAllItems: the flag survives the close and leads to SaveData in
    /// OnDisable.
    /// </summary>
    public void OnClickOverwrite()
    {
        this.bOverWrite = true;
        OnClickClose();
        Debug.Log("123123123");
    }

    /// <summary>
    /// Same pattern: the flag leads to SL_Controller.DeleteData in OnDisable.
    /// </summary>
    public void OnClickDeleteSaveData()
    {
        this.bDeleteSave = true;

        this.OnClickClose();
        Debug.Log("123123123");
    }

    /// <summary>
    /// Informational message with only the OK button; it pauses the game like the other save and
    /// load messages.
    /// </summary>
    public void LoadEmpty()
    {
        this.S_Singleton.SetShowInfoPopup(true);

        Time.timeScale = 0f;

        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonOkay.SetActive(true);


        int iLanguage = this.S_Singleton.GetLanguage();
        if (iLanguage == eLanguageType.KOREAN)
        {
            this.Txt_Info.text = "저장된 데이터가 없습니다.";
        }
        else if (iLanguage == eLanguageType.JAPANESE)
        {
            this.Txt_Info.text = "セーブされているデータがありません。";
        }
        else
        {
            this.Txt_Info.text = "没有保存的数据.";
        }
    }

    /// <summary>
    /// Does not pause the game, yet closing still goes through CallbackShowOff, which sets the time
    /// scale to 1.
    /// </summary>
    public void InappPurchased()
    {
        this.S_Singleton.SetShowInfoPopup(true);

        this.SC_Sounds.PlayWarning();


        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonOkay.SetActive(true);

        int iLanguage = this.S_Singleton.GetLanguage();
        if (iLanguage == eLanguageType.KOREAN)
        {
            this.Txt_Info.text = "이미 구매한 상품입니다.";
        }
        else if (iLanguage == eLanguageType.JAPANESE)
        {
            this.Txt_Info.text = "既に購入した商品です。";
        }
        else
        {
            this.Txt_Info.text = "你已经拥有了.";
        }
    }

    /// <summary>
    /// sReason is appended after a blank line. For example, "timeout" gives the localized failure
    /// line, an empty line, then "timeout"; a null sReason concatenates as empty text.
    /// </summary>
    public void FailBuyInapp(string sReason)
    {
        this.S_Singleton.SetShowInfoPopup(true);

        this.SC_Sounds.PlayWarning();


        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonOkay.SetActive(true);



        int iLanguage = this.S_Singleton.GetLanguage();
        if (iLanguage == eLanguageType.KOREAN)
        {
            this.Txt_Info.text = "구매 실패하였습니다.\n\n" + sReason;
        }
        else if (iLanguage == eLanguageType.JAPANESE)
        {
            this.Txt_Info.text = "購入に失敗しました。\n\n" + sReason;
        }
        else
        {
            this.Txt_Info.text = "获取失败.\n\n" + sReason;
        }
    }

    /// <summary>
    /// CouponInput.INPUT is the coupon length message and INTERNET the no-connection message. Other
    /// values keep the previous text.
    /// </summary>
    public void CouponInputFail(int iParam)
    {
        this.S_Singleton.SetShowInfoPopup(true);

        this.SC_Sounds.PlayWarning();

        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonOkay.SetActive(true);


        int iLanguage = this.S_Singleton.GetLanguage();
        // iParam is compared against the CouponInput values cast to int, so callers pass the enum
        // as an int.
        if (iParam == (int)CouponInput.INPUT)
        {
            if (iLanguage == eLanguageType.KOREAN)
            {
                this.Txt_Info.text = "쿠폰 글자수는 10 개 입니다.";
            }
            else if (iLanguage == eLanguageType.JAPANESE)
            {
                this.Txt_Info.text = "クーポンの文字数は１０文字です。";
            }
            else
            {
                this.Txt_Info.text = "优惠券的数量是10.";
            }
        }
        else if (iParam == (int)CouponInput.INTERNET)
        {
            if (iLanguage == eLanguageType.KOREAN)
            {
                this.Txt_Info.text = "인터넷에 연결되어 있지 않습니다.";
            }
            else if (iLanguage == eLanguageType.JAPANESE)
            {
                this.Txt_Info.text = "ネットワークに接続されていません。";
            }
            else
            {
                this.Txt_Info.text = "没有联网.";
            }
        }
    }

    /// <summary>
    /// Grants the coupon's content through IAP_Controller.SetInApp and then shows the same success
    /// text for every coupon. An iCoupon that matches no case grants nothing but still shows the
    /// success text. Unlike the failure messages, it plays no sound and does not pause.
    /// </summary>
    public void CouponSuccess(int iCoupon)
    {
        this.S_Singleton.SetShowInfoPopup(true);

        this.GO_Window.SetActive(true);


        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonOkay.SetActive(true);



        // SHRIMP and EXTENDED_Next each make two calls, with first arguments 1 and 2 and the same
        // second argument.
        switch (iCoupon)
        {
            // MEAT grants the same SetInApp(0, 0) that CouponFail grants for code -303.
            case (int)CouponItem.MEAT:
                this.IAP_Controller.SetInApp(0, 0);
                break;
            case (int)CouponItem.SALMON:
                this.IAP_Controller.SetInApp(4, 1);
                break;
            case (int)CouponItem.SHRIMP:
                this.IAP_Controller.SetInApp(1, 0);
                this.IAP_Controller.SetInApp(2, 0);
                break;
            case (int)CouponItem.LARD:
                this.IAP_Controller.SetInApp(0, 1);
                break;
            case (int)CouponItem.EXTENDED:
                this.IAP_Controller.SetInApp(4, 2);
                break;
            case (int)CouponItem.EXTENDED_Next:
                this.IAP_Controller.SetInApp(1, 1);
                this.IAP_Controller.SetInApp(2, 1);
                break;
            case (int)CouponItem.HOTPOT_INGREDIENT:
                this.IAP_Controller.SetInApp(4, 3);
                break;
        }

        if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
        {
            this.Txt_Info.text = "의류들과 아이템들이 추가되었습니다.";
        }
        else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
        {
            this.Txt_Info.text = "服やアイテムが追加されました。";
        }
        else
        {
            this.Txt_Info.text = "衣服和物品已经添加.";
        }
    }

    /// <summary>
    /// Generic network failure; it shows only the OK button and records no pending action.
    /// </summary>
    public void CouponAccessFail()
    {
        this.S_Singleton.SetShowInfoPopup(true);

        this.SC_Sounds.PlayWarning();

        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonOkay.SetActive(true);

        if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
        {
            this.Txt_Info.text = "네트워크 오류가 발생했습니다.\n\n인터넷 연결 확인 후 다시 시도해 주세요.";
        }
        else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
        {
            this.Txt_Info.text = "ネットワークえらーが発生しました。\n\nネットワーク接続を確認のうえ、再び試してください。";
        }
        else
        {
            this.Txt_Info.text = "网络错误.\n\n请检查您的互联网连接，然后重试.";
        }
    }

    /// <summary>
    /// Maps a numeric result code to a message. Despite the name, code -303 shows the success text
    /// and grants a purchase; every other code only sets text. The message is always shown with the
    /// OK button and the warning sound, without pausing.
    /// </summary>
    public void CouponFail(int iParam)
    {
        this.S_Singleton.SetShowInfoPopup(true);

        this.SC_Sounds.PlayWarning();

        this.GO_Window.SetActive(true);

        this.GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.InBack).SetUpdate(true);

        this.GO_Window.GetComponent<Image>().DOFade(1f, 0.4f).SetEase(Ease.Linear);

        this.GO_ButtonOkay.SetActive(true);

        // The first stage takes -303 to -300. Any other code falls to the next stage.
        switch (iParam)
        {
            case -303:
                if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
                {
                    this.Txt_Info.text = "의류들과 아이템들이 추가되었습니다.";
                }
                else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
                {
                    this.Txt_Info.text = "服やアイテムが追加されました。";
                }
                else
                {
                    this.Txt_Info.text = "Clothes and items have been added.";
                }

                // The only grant in this method; it matches what CouponSuccess does for MEAT.
                this.IAP_Controller.SetInApp(0, 0);
                break;
            case -302:
                if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
                {
                    this.Txt_Info.text = "쿠폰을 이미 사용했습니다.";
                }
                else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
                {
                    this.Txt_Info.text = "クーポン使用済みです。";
                }
                else
                {
                    this.Txt_Info.text = "This coupon is already used.";
                }
                break;
            case -301:
                if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
                {
                    this.Txt_Info.text = "쿠폰 사용 불가 상태입니다.";
                }
                else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
                {
                    this.Txt_Info.text = "クーポン使用不可状態です。";
                }
                else
                {
                    this.Txt_Info.text = "This coupon is not available.";
                }
                break;
            case -300:
                if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
                {
                    this.Txt_Info.text = "쿠폰 사용 기간이 아닙니다.";
                }
                else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
                {
                    this.Txt_Info.text = "クーポン使用期間ではありません。";
                }
                else
                {
                    this.Txt_Info.text = "It is not a period of coupon use.";
                }
                break;
            default:
                // -102 means the id was not sent, -101 the coupon and -100 the key.
                switch (iParam)
                {
                    case -102:
                        if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
                        {
                            this.Txt_Info.text = "'id'가 전송되지 않았습니다.";
                        }
                        else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
                        {
                            this.Txt_Info.text = "「ID」が転送されませんでした。";
                        }
                        else
                        {
                            this.Txt_Info.text = "'id' was not sent.";
                        }
                        break;
                    case -101:
                        if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
                        {
                            this.Txt_Info.text = "'coupon'이 전송되지 않았습니다.";
                        }
                        else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
                        {
                            this.Txt_Info.text = "「COUPON」が転送されませんでした。";
                        }
                        else
                        {
                            this.Txt_Info.text = "'coupon' was not sent.";
                        }
                        break;
                    case -100:
                        if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
                        {
                            this.Txt_Info.text = "'key'가 전송되지 않았습니다.";
                        }
                        else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
                        {
                            this.Txt_Info.text = "「KEY」が転送されませんでした。";
                        }
                        else
                        {
                            this.Txt_Info.text = "'key' was not sent.";
                        }
                        break;
                    default:
                        // The last stage: -201 means no such coupon, -200 no such API key, and
                        // every other value, including positive ones, gets the generic message.
                        switch (iParam)
                        {
                            case -201:
                                if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
                                {
                                    this.Txt_Info.text = "존재하지 않는 쿠폰입니다.";
                                }
                                else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
                                {
                                    this.Txt_Info.text = "存在しないクーポンです。";
                                }
                                else
                                {
                                    this.Txt_Info.text = "This coupon is not present.";
                                }
                                break;
                            case -200:
                                if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
                                {
                                    this.Txt_Info.text = "존재하지 않는 API KEY입니다.";
                                }
                                else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
                                {
                                    this.Txt_Info.text = "存在しないAPI KEYです。";
                                }
                                else
                                {
                                    this.Txt_Info.text = "'API Key' is not present.";
                                }
                                break;
                            // Example: a code of 0 or -1 matches no case in any of the three
                            // stages and lands here with the generic message.
                            default:
                                if (this.S_Singleton.GetLanguage() == eLanguageType.KOREAN)
                                {
                                    this.Txt_Info.text = "알 수 없는 오류입니다.\n\n인터넷 연결 확인 후 다시 시도해 주세요.";
                                }
                                else if (this.S_Singleton.GetLanguage() == eLanguageType.JAPANESE)
                                {
                                    this.Txt_Info.text = "不明なエラーです。\n\nネットワークな接続を確認して、再度お試しください。";
                                }
                                else
                                {
                                    this.Txt_Info.text = "Unknown error.\n\nPlease check your internet connection and try again.";
                                }
                                break;
                        }
                        break;
                }
                break;
        }
    }
}
