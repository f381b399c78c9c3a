/*
 * Dresses the game scene's character from the per-category catalogues in PD_Data and keeps its
 * decorations and background. Categories 0..15 each dress one fixed child of the character, 16..18
 * make new decoration objects under GO_Items kept in three lists of at most ten, and 19 picks a
 * background. OnClickCategory records the category and rebuilds the item buttons; OnClickItem and
 * OnClickDelete then act on that stored category. DragEnd deletes the dropped object only if
 * DeleteIcon last set its flag true, so the trash state must be set before the drop ends. Windows
 * open with game time paused.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 게임 씬을 관리합니다: the live character, the decorations, the background, the category and item
/// buttons, drag and delete, and the windows that the game scene opens.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set from Singleton.instance in Start, so it is null before then and again after OnDestroy.
    /// </summary>
    private Singleton S_Singleton;

    // Catalogue: index = category 0..18
    public PastelData[] PD_Data;

    // Controller
    public SoundsController SC_Sounds;
    public InfoController IC_Info;
    public SaveLoadController SL_Controller;

    // Character
    public GameObject GO_Body;
    public GameObject GO_HairBack;
    public GameObject GO_FaceAdorment;
    public GameObject GO_Face;
    public GameObject GO_Shirt;
    public GameObject GO_Pants;
    public GameObject GO_Onepiece;
    public GameObject GO_Pose;
    public GameObject GO_HairFront;
    public GameObject GO_Socks;
    public GameObject GO_Shoes;
    public GameObject GO_AccGlass;
    public GameObject GO_AccHairband;
    public GameObject GO_AccNecklace;
    public GameObject GO_AccEarring;
    public GameObject GO_AccBag;

    // Decorations' parent, background
    public GameObject GO_Items;
    public Image Img_Background;
    public Sprite[] SP_Background;

    // Item buttons' parent, windows
    public GameObject GO_ItemList;
    public GameObject GO_WindowSetting;
    public GameObject GO_WindowTutorial;

    /// <summary>
    /// The cap applies to each decoration list separately, not to the three together.
    /// </summary>
    private int iMaxItemCount = 10;
    private int iBackgroundIndex;
    /// <summary>
    /// Starts at 0, the face, so a trash click before any category click goes to
    /// IC_Info.FailDelete.
    /// </summary>
    private int iCategory;
    private bool bSaveLoad;
    private bool bDeleteIcon;
    private GameObject GO_Drag;

    /// <summary>
    /// Decorations by category: 16, 17 and 18 in turn, as GetList maps them.
    /// </summary>
    private List<GameObject> LEtc = new List<GameObject>();
    private List<GameObject> LSpeechBubble = new List<GameObject>();
    private List<GameObject> LFont = new List<GameObject>();

    void Start()
    {
        S_Singleton = Singleton.instance;

        Init();

        S_Singleton.PlayMusic();

        // InfoController's Awake has run on the active window at load; the notice is hidden until used.
        IC_Info.GO_Window.SetActive(false);

        // The tutorial opens by itself on the first game only.
        if (S_Singleton.GetTutorial())
        {
            OnClickTutorial();
            S_Singleton.SetTutorial(false);
        }
    }

    private void OnDestroy()
    {
        S_Singleton = null;
        SC_Sounds = null;
        IC_Info = null;
        SL_Controller = null;
    }

    /// <summary>
    /// The piece each clothing category dresses; 6 and 7 both dress the pants.
    /// </summary>
    private GameObject[] GetPieces()
    {
        // Indexed by category 0..15, so category 8 dresses GO_Pose. Body is absent, so nothing
        // that goes through this array hides it.
        return new GameObject[] { GO_Face, GO_FaceAdorment, GO_HairFront, GO_HairBack, GO_Onepiece, GO_Shirt, GO_Pants, GO_Pants,
            GO_Pose, GO_Socks, GO_Shoes, GO_AccGlass, GO_AccHairband, GO_AccNecklace, GO_AccEarring, GO_AccBag };
    }

    private List<GameObject> GetList(int iParam)
    {
        // Every value other than 16 and 17 gives LFont; the callers pass 18 for it.
        return iParam == 16 ? LEtc : iParam == 17 ? LSpeechBubble : LFont;
    }

    /// <summary>
    /// For category 3, a code whose fifth character is 0 gives Images/D/&lt;code&gt;, otherwise
    /// ImagesAni/D/&lt;code&gt;; a code shorter than five characters throws.
    /// </summary>
    private string GetPath(int iParam, string sCode)
    {
        // The fifth character of the code is "0" for a still sprite; anything else is animated.
        return (sCode.Substring(4, 1) == "0" ? "Images/" : "ImagesAni/") + (char)('A' + iParam) + "/" + sCode;
    }

    /// <summary>
    /// Reuses an existing character piece: size, position, sprite, animation and collider all come
    /// from entry iClothes of category iParam.
    /// </summary>
    public void LoadClothes(GameObject GO_Clothes, int iParam, int iClothes, int iPositionX, int iPositionY)
    {
        PastelData.Contents C_Data = PD_Data[iParam].Llist[iClothes];
        string sPath = GetPath(iParam, C_Data.sCode);

        GO_Clothes.GetComponent<RectTransform>().sizeDelta = new Vector2(C_Data.iWidth, C_Data.iHeight);
        GO_Clothes.transform.localPosition = new Vector3(iPositionX, iPositionY, 0.0f);
        GO_Clothes.GetComponent<Image>().sprite = Resources.Load<Sprite>(sPath);

        Animator A_Clothes = GO_Clothes.GetComponent<Animator>();
        if (A_Clothes != null)
        {
            // A still sprite sets the controller to null so an animation from the previous item
            // doesn't stay on the piece.
            A_Clothes.runtimeAnimatorController = sPath.StartsWith("ImagesAni") ? Resources.Load<RuntimeAnimatorController>(sPath) : null;
        }

        // Only pieces built with a collider, the draggable ones, get the entry's touch box.
        BoxCollider2D BC_Clothes = GO_Clothes.GetComponent<BoxCollider2D>();
        if (BC_Clothes != null)
        {
            BC_Clothes.size = new Vector2(C_Data.iWidthCollider, C_Data.iHeightCollider);
            BC_Clothes.offset = new Vector2(C_Data.iOffsetX, C_Data.iOffsetY);
        }

        // Draw order by the code's sixth character, the rule SaveLoadController applies to the preview.
        if (iParam == 1)
        {
            // All pieces share one parent, so moving a sibling index changes the draw order. In
            // the starting order a face adornment whose code has D moves to index 2, after Body
            // and under Pose and Face; any other lands just before Socks.
            if (C_Data.sCode.Substring(5, 1) == "D")
                GO_FaceAdorment.transform.SetSiblingIndex(GO_Body.transform.GetSiblingIndex() + 1);
            else
                GO_FaceAdorment.transform.SetSiblingIndex(GO_Socks.transform.GetSiblingIndex() - 1);
        }
        else if (iParam == 5)
        {
            if (C_Data.sCode.Substring(5, 1) == "D")
                GO_Shirt.transform.SetSiblingIndex(GO_Shoes.transform.GetSiblingIndex() + 1);
            else
                GO_Shirt.transform.SetSiblingIndex(GO_Onepiece.transform.GetSiblingIndex() - 1);
        }
        else if (iParam == 13)
        {
            if (C_Data.sCode.Substring(5, 1) == "D")
                GO_AccNecklace.transform.SetSiblingIndex(GO_Onepiece.transform.GetSiblingIndex() + 1);
            else
                GO_AccNecklace.transform.SetSiblingIndex(GO_HairFront.transform.GetSiblingIndex() - 1);
        }

        GO_Clothes.SetActive(true);
    }

    public void LoadMultiItems(int iParam, int iItem, int iPositionX, int iPositionY)
    {
        PastelData.Contents C_Data = PD_Data[iParam].Llist[iItem];
        string sPath = GetPath(iParam, C_Data.sCode);

        // A new object for each placed decoration, named by its code until LoadChangeItemsName
        // renames it.
        GameObject GO_Item = new GameObject(C_Data.sCode);
        GO_Item.transform.SetParent(GO_Items.transform, false);
        GO_Item.GetComponent<RectTransform>().sizeDelta = new Vector2(C_Data.iWidth, C_Data.iHeight);
        GO_Item.transform.localPosition = new Vector3(iPositionX, iPositionY, 0.0f);
        GO_Item.AddComponent<Image>().sprite = Resources.Load<Sprite>(sPath);

        if (sPath.StartsWith("ImagesAni"))
        {
            GO_Item.AddComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(sPath);
        }

        BoxCollider2D BC_Item = GO_Item.AddComponent<BoxCollider2D>();
        BC_Item.size = new Vector2(C_Data.iWidthCollider, C_Data.iHeightCollider);
        BC_Item.offset = new Vector2(C_Data.iOffsetX, C_Data.iOffsetY);

        GetList(iParam).Add(GO_Item);
    }

    /// <summary>
    /// DragDropController finds the touched piece by its collider's name, so every decoration gets its own.
    /// </summary>
    public void LoadChangeItemsName(int iParam)
    {
        // Names are renumbered from the list's order: three Etc items are Etc0, Etc1 and Etc2.
        // DragEnd doesn't rename, so after Etc1 is deleted the names stay Etc0 and Etc2 until the
        // next add renumbers them.
        string sPrefix = iParam == 16 ? "Etc" : iParam == 17 ? "SpeechBubble" : "Font";
        List<GameObject> LItems = GetList(iParam);

        for (int i = 0; i < LItems.Count; ++i)
        {
            LItems[i].name = sPrefix + i;
        }
    }

    /// <summary>
    /// Each getter returns the live list, not a copy.
    /// </summary>
    public List<GameObject> GetListEtc()
    {
        return LEtc;
    }

    public List<GameObject> GetListSpeechBubble()
    {
        return LSpeechBubble;
    }

    public List<GameObject> GetListFont()
    {
        return LFont;
    }

    public void InitMultiItems()
    {
        for (int i = 16; i <= 18; ++i)
        {
            DestroyItems(i);
        }
    }

    private void DestroyItems(int iParam)
    {
        foreach (GameObject GO_Item in GetList(iParam))
        {
            // Destroy takes effect after the frame; the list is cleared after the loop because a
            // foreach can't run over a list that changes.
            Destroy(GO_Item);
        }
        GetList(iParam).Clear();
    }

    public int GetMaxItemCount()
    {
        return iMaxItemCount;
    }

    public void AppliedBackground(int iParam)
    {
        // iParam must be 0 or 1, the two backgrounds the scene loads; the index is kept for
        // GetBackgroundIndex.
        iBackgroundIndex = iParam;
        Img_Background.sprite = SP_Background[iParam];
    }

    public int GetBackgroundIndex()
    {
        return iBackgroundIndex;
    }

    /// <summary>
    /// The starting outfit: the first face and front hair, nothing else, background 0.
    /// </summary>
    public void Init()
    {
        LoadClothes(GO_Face, 0, 0, PD_Data[0].Llist[0].iXPosition, PD_Data[0].Llist[0].iYPosition);
        LoadClothes(GO_HairFront, 2, 0, PD_Data[2].Llist[0].iXPosition, PD_Data[2].Llist[0].iYPosition);

        // Every other clothing piece is hidden; Body isn't in GetPieces and is left as it is.
        foreach (GameObject GO_Piece in GetPieces())
        {
            if (GO_Piece != GO_Face && GO_Piece != GO_HairFront)
            {
                GO_Piece.SetActive(false);
            }
        }

        InitMultiItems();
        AppliedBackground(0);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void DeleteAllItems()
    {
        // Acts only on a decoration category; elsewhere it plays no sound and deletes nothing.
        if (iCategory < 16 || iCategory > 18)
        {
            return;
        }

        SC_Sounds.PlayDelete();

        DestroyItems(iCategory);
    }

    public bool GetSaveLoad()
    {
        return bSaveLoad;
    }

    public void SaveLoadExit()
    {
        bSaveLoad = false;
    }

    public void DragBegin(GameObject GO_Param)
    {
        GO_Drag = GO_Param;
    }

    public void DeleteIcon(bool bParam)
    {
        bDeleteIcon = bParam;
    }

    /// <summary>
    /// Dropped on the trash: a decoration leaves its list and is destroyed, a clothing piece is hidden.
    /// </summary>
    public void DragEnd(GameObject GO_Param)
    {
        // Cleared before the trash check, so every drop ends the drag.
        GO_Drag = null;

        if (!bDeleteIcon)
        {
            return;
        }

        for (int i = 16; i <= 18; ++i)
        {
            // Remove returns true only for the list that held the object, which tells which
            // category it came from.
            if (GetList(i).Remove(GO_Param))
            {
                SC_Sounds.PlayDelete();
                Destroy(GO_Param);
                return;
            }
        }

        // A clothing piece is hidden, not destroyed, so LoadClothes can show it again; anything
        // else is left alone.
        if (System.Array.IndexOf(GetPieces(), GO_Param) >= 0)
        {
            SC_Sounds.PlayDelete();
            GO_Param.SetActive(false);
        }
    }

    /// <summary>
    /// Selects category 0..18, or 19 for the backgrounds, and lists its entries as buttons.
    /// </summary>
    public void OnClickCategory(int iParam)
    {
        SC_Sounds.PlayClick();

        iCategory = iParam;

        // Destroy takes effect after the frame, so childCount stays fixed through this loop and
        // the new buttons sit beside the old ones until then.
        for (int i = 0; i < GO_ItemList.transform.childCount; ++i)
        {
            Destroy(GO_ItemList.transform.GetChild(i).gameObject);
        }

        int iCount = iParam == 19 ? SP_Background.Length : PD_Data[iParam].Llist.Count;

        for (int i = 0; i < iCount; ++i)
        {
            int iItem = i;
            // Buttons are named by item code, or Background0 and Background1, the names Program's
            // click command finds.
            GameObject GO_Button = new GameObject(iParam == 19 ? "Background" + i : PD_Data[iParam].Llist[i].sCode);
            GO_Button.transform.SetParent(GO_ItemList.transform, false);
            GO_Button.AddComponent<Button>().onClick.AddListener(() => OnClickItem(iItem));
        }
    }

    public void OnClickItem(int iParam)
    {
        if (iCategory <= 15)
        {
            PastelData.Contents C_Data = PD_Data[iCategory].Llist[iParam];
            LoadClothes(GetPieces()[iCategory], iCategory, iParam, C_Data.iXPosition, C_Data.iYPosition);
        }
        else if (iCategory <= 18)
        {
            // The cap is per list: with ten Etc items an eleventh is refused and the info window
            // is given the limit, 10.
            if (GetList(iCategory).Count >= iMaxItemCount)
            {
                IC_Info.LimitItemMaxcount(iMaxItemCount);
                return;
            }

            PastelData.Contents C_Data = PD_Data[iCategory].Llist[iParam];
            LoadMultiItems(iCategory, iParam, C_Data.iXPosition, C_Data.iYPosition);
            LoadChangeItemsName(iCategory);
        }
        else
        {
            AppliedBackground(iParam);
        }
    }

    /// <summary>
    /// The trash button: face, front hair and backgrounds can't be deleted; decorations are deleted all
    /// at once after a confirm; any other piece is hidden.
    /// </summary>
    public void OnClickDelete()
    {
        if (iCategory == 0 || iCategory == 2 || iCategory == 19)
        {
            IC_Info.FailDelete();
        }
        else if (iCategory >= 16)
        {
            // The decoration category goes as 0, 1 or 2 for 16, 17 or 18.
            IC_Info.DeleteAllItems(iCategory - 16);
        }
        else
        {
            SC_Sounds.PlayDelete();
            GetPieces()[iCategory].SetActive(false);
        }
    }

    public void OnClickSaveLoad()
    {
        SC_Sounds.PlayClick();

        bSaveLoad = true;
        SL_Controller.InitSaveLoad();
    }

    public void OnClickSetting()
    {
        S_Singleton.SetShowSettingPopup(true);
        ShowWindow(GO_WindowSetting);
    }

    public void OnClickTutorial()
    {
        S_Singleton.SetShowTutorialPopup(true);
        ShowWindow(GO_WindowTutorial);
    }

    /// <summary>
    /// Pauses and grows the window back in on unscaled time; its close left it at scale 0 and alpha 0.
    /// </summary>
    private void ShowWindow(GameObject GO_Window)
    {
        SC_Sounds.PlayClick();

        // A time scale of 0 pauses scaled time; SetUpdate(true) runs both tweens on unscaled time
        // so the window still opens.
        Time.timeScale = 0.0f;

        GO_Window.SetActive(true);

        // OutBack overshoots full size and settles at 1 over 0.4 seconds, while the fade is
        // linear.
        GO_Window.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).SetUpdate(true);
        GO_Window.GetComponent<Image>().DOFade(1.0f, 0.4f).SetEase(Ease.Linear).SetUpdate(true);
    }
}
