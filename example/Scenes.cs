// The scene builders: the objects and wiring that Unity's scene files hold, built in code. The screen is
// 720 x 1280 with (0, 0) at the bottom left; world x, y equal screen x, y.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Register gives Engine one builder per scene name, the name that SceneManager.LoadScene and
/// Program's start argument use.
/// </summary>
public static class Scenes
{
    // The character's pieces in draw order; the ones on the preview use the same names.
    private static readonly string[] sPieces = { "HairBack", "Body", "Pose", "Face", "FaceAdorment", "Socks", "Shoes", "Pants", "Shirt",
        "Onepiece", "AccNecklace", "AccBag", "HairFront", "AccGlass", "AccEarring", "AccHairband" };

    // Tutorial page 3: these can't be dragged, so they get no collider.
    private static readonly string[] sFixed = { "Body", "Face", "FaceAdorment", "HairFront", "HairBack", "AccNecklace", "AccEarring" };

    public static void Register()
    {
        Engine.AddScene("00.Notice", () =>
        {
            // Only 00.Notice and 01.Intro build a Singleton object; the later scenes build none.
            MakeSingleton();
            // The notice scene is a Singleton plus one root object carrying the Notcie script.
            Make("Notice").AddComponent<Notcie>();
        });
        Engine.AddScene("01.Intro", () =>
        {
            MakeSingleton();
            IntroController ic = Make("Intro").AddComponent<IntroController>();
            ic.GO_LoadingText = Label("LoadingText", ic.gameObject, "Loading...").gameObject;
            ic.GO_LoadingText.SetActive(false);
            MakeButton("Start", null, ic.CallbackShowLoading);
        });
        Engine.AddScene("02.Main", BuildMain);
        Engine.AddScene("03.Loading", () =>
        {
            LoadingController lc = Make("Loading").AddComponent<LoadingController>();
            lc.Sli_Loading = Make("LoadingBar", lc.gameObject).AddComponent<Slider>();
        });
        Engine.AddScene("04.Game", BuildGame);
    }

    /// <summary>
    /// Parenting with worldPositionStays false makes x and y local to the parent, while a root
    /// object's x and y are world, and so screen, coordinates. Activation comes last, after the
    /// object is placed.
    /// </summary>
    private static GameObject Make(string sName, GameObject goParent = null, float x = 0f, float y = 0f, bool bActive = true)
    {
        GameObject go = new GameObject(sName);
        if (goParent != null) go.transform.SetParent(goParent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.SetActive(bActive);
        return go;
    }

    private static Text Label(string sName, GameObject goParent, string sText = "")
    {
        Text txt = Make(sName, goParent).AddComponent<Text>();
        txt.text = sText;
        return txt;
    }

    /// <summary>
    /// The listener is the button's only click action; Program's click command invokes it by the
    /// object's name.
    /// </summary>
    private static GameObject MakeButton(string sName, GameObject goParent, UnityAction onClick)
    {
        GameObject go = Make(sName, goParent);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    private static GameObject MakeWindow(string sName, GameObject goParent = null)
    {
        // Windows sit at the screen centre, (360, 640) of 720 x 1280, start inactive and carry the
        // Image that GameController fades in.
        GameObject go = Make(sName, goParent, 360f, 640f, false);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>Sets the script's field of that name, as the inspector would.</summary>
    private static void Wire(object oScript, string sField, object oValue) => oScript.GetType().GetField(sField).SetValue(oScript, oValue);

    private static void MakeSingleton()
    {
        GameObject go = Make("Singleton");
        go.AddComponent<Singleton>();
        // The Singleton and its AudioSource share one object.
        go.AddComponent<AudioSource>();
    }

    private static SoundsController MakeSounds()
    {
        GameObject go = Make("Sounds");
        SoundsController sc = go.AddComponent<SoundsController>();
        // One AudioSource per clip, added after the controller in this order; each clip loads from
        // Sounds/ under Resources.
        foreach (string sClip in new[] { "click", "play", "delete", "warning" })
            go.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/" + sClip);
        return sc;
    }

    private static void BuildMain()
    {
        SoundsController sc = MakeSounds();
        GameObject goMenu = Make("Menu");
        MenuController mc = goMenu.AddComponent<MenuController>();
        mc.SC_Sounds = sc;
        // The three titles share one point and start hidden; all three are handed to the menu
        // controller.
        mc.GO_TitleE = Make("TitleE", goMenu, 360f, 1000f, false);
        mc.GO_TitleJ = Make("TitleJ", goMenu, 360f, 1000f, false);
        mc.GO_TitleK = Make("TitleK", goMenu, 360f, 1000f, false);
        MakeButton("Play", goMenu, mc.OnClickPlay);
        mc.GO_ButtonReview = MakeButton("Review", goMenu, mc.OnClickWindowReview);
        mc.GO_ButtonOtherGames = MakeButton("OtherGames", goMenu, mc.OnClickOtherGames);
        MakeButton("Exit", goMenu, mc.OnClickExit);
        MakeButton("MoreGames", goMenu, mc.moreGame);
        MakeButton("Privacy", goMenu, mc.YinSi);

        // The review panel and window both start inactive; the menu reaches the window through
        // GO_WindowReview.
        GameObject goPanel = Make("ReviewPanel", null, 360f, 640f, false);
        GameObject goWindow = MakeWindow("ReviewWindow");
        ReviewController rc = goWindow.AddComponent<ReviewController>();
        rc.SC_Sounds = sc;
        rc.GO_Panel = goPanel;
        rc.GO_Window = goWindow;
        rc.Txt_ReviewText = Label("ReviewText", goWindow);
        MakeButton("ReviewOk", goWindow, rc.OnClickReview);
        MakeButton("ReviewClose", goWindow, rc.OnClickClose);
        mc.GO_WindowReview = goWindow;
    }

    private static void BuildGame()
    {
        GameObject goCamera = Make("Main Camera");
        // The camera sits over the screen centre, behind the z = 0 plane the objects are built on.
        goCamera.transform.localPosition = new Vector3(360f, 640f, -10f);
        goCamera.AddComponent<Camera>();
        SoundsController sc = MakeSounds();

        GameObject goGame = Make("Game");
        GameController gc = goGame.AddComponent<GameController>();
        InAppController iap = goGame.AddComponent<InAppController>();
        // Nineteen catalogues, Data/A to Data/S, one per category 0..18: index i loads letter 'A'
        // + i, the same letter GameController.GetPath uses for that category's images.
        gc.PD_Data = Enumerable.Range(0, 19).Select(i => Resources.Load<PastelData>("Data/" + (char)('A' + i))).ToArray();
        gc.SC_Sounds = sc;

        GameObject goBackground = Make("Background", null, 360f, 640f);
        // The background covers the whole 720 x 1280 screen from its centre.
        goBackground.GetComponent<RectTransform>().sizeDelta = new Vector2(720f, 1280f);
        gc.Img_Background = goBackground.AddComponent<Image>();
        // Background0 and Background1, the entries category 19 lists.
        gc.SP_Background = new[] { 0, 1 }.Select(i => Resources.Load<Sprite>("Images/Background/Background" + i)).ToArray();

        // The character in the upper middle; catalogue positions are relative to it, decorations too.
        GameObject goCharacter = Make("Character", null, 360f, 800f);
        foreach (string sPiece in sPieces)
        {
            // Children are added in sPieces order, so their sibling order is the draw order that
            // LoadClothes later adjusts.
            GameObject go = Make(sPiece, goCharacter);
            go.AddComponent<Image>();
            go.AddComponent<Animator>();
            if (!sFixed.Contains(sPiece)) go.AddComponent<BoxCollider2D>();
            // Fills the game controller's GO_<piece> field, so GO_Face gets the Face object; the
            // field must exist and be public.
            Wire(gc, "GO_" + sPiece, go);
        }
        gc.GO_Body.GetComponent<RectTransform>().sizeDelta = new Vector2(240f, 760f);
        gc.GO_Items = Make("Items", null, 360f, 800f);
        Make("TouchArea").AddComponent<DragDropController>().GC_Controller = gc;

        GameObject goTrash = MakeButton("Trash", null, gc.OnClickDelete);
        // The trash sits at the lower right, (640, 100), as a 120 x 120 button whose trigger
        // collider has the same size.
        goTrash.transform.localPosition = new Vector3(640f, 100f, 0f);
        goTrash.GetComponent<RectTransform>().sizeDelta = new Vector2(120f, 120f);
        goTrash.AddComponent<Trash>().GC_Controller = gc;
        goTrash.AddComponent<Image>();
        goTrash.AddComponent<DOTweenAnimation>();
        BoxCollider2D bcTrash = goTrash.AddComponent<BoxCollider2D>();
        bcTrash.isTrigger = true;
        bcTrash.size = new Vector2(120f, 120f);

        GameObject goButtons = Make("Buttons");
        // i runs 0..19, twenty buttons: categories 0..18 and 19 for the backgrounds.
        for (int i = 0; i <= 19; ++i)
        {
            // Each lambda needs its own copy: the for loop has a single i, and every button would
            // otherwise call OnClickCategory(20).
            int iCategory = i;
            MakeButton("Category" + i, goButtons, () => gc.OnClickCategory(iCategory));
        }
        gc.GO_ItemList = Make("ItemList");
        MakeButton("SaveLoad", goButtons, gc.OnClickSaveLoad);
        MakeButton("Setting", goButtons, gc.OnClickSetting);
        MakeButton("Tutorial", goButtons, gc.OnClickTutorial);
        MakeButton("Share", goButtons, Make("ShareShot").AddComponent<TakeAndSendScreenshotFromScript>().OnClicked);
        MakeButton("Screenshot", goButtons, Make("ShowShot").AddComponent<TakeAndShowScreenshotFromScript>().OnClicked);

        // Save/load is built before the info window, which takes it, and the info window before
        // Reset, Quit and the settings, which take it.
        SaveLoadController slc = BuildSaveLoad(sc, gc);
        InfoController ic = BuildInfo(sc, gc, iap, slc);
        // Reset and Quit share the info window's Warning, as 0 and 1.
        MakeButton("Reset", goButtons, () => ic.Warning(0));
        MakeButton("Quit", goButtons, () => ic.Warning(1));
        BuildSetting(sc, gc, ic);
        BuildTutorial(sc, gc);
    }

    private static SaveLoadController BuildSaveLoad(SoundsController sc, GameController gc)
    {
        GameObject goSaveLoad = Make("SaveLoad");
        SaveLoadController slc = goSaveLoad.AddComponent<SaveLoadController>();
        slc.SC_Sounds = sc;
        slc.GC_Controller = gc;
        // The game controller and the save/load controller hold each other.
        gc.SL_Controller = slc;
        GameObject goScreen = Make("SaveLoadScreen", goSaveLoad, 0f, 0f, false);
        slc.GO_SaveLoad = goScreen;
        slc.Txt_Page = Label("Page", goScreen);
        // Three slots: every per-slot array has length 3.
        slc.Txt_Data = new Text[3];
        slc.GO_DataSelected = new GameObject[3];
        slc.GO_DataUnselected = new GameObject[3];
        // Each piece gets a GO_Data<piece> array of three, one preview object per slot, filled in
        // the loop below.
        foreach (string sPiece in sPieces) Wire(slc, "GO_Data" + sPiece, new GameObject[3]);
        // The save/load controller gets the same live pieces as the game controller, all but Body,
        // read from gc by reflection.
        foreach (string sPiece in sPieces.Where(s => s != "Body")) Wire(slc, "GO_" + sPiece, gc.GetType().GetField("GO_" + sPiece).GetValue(gc));

        for (int i = 0; i < 3; ++i)
        {
            int iSlot = i;
            // Previews stand 240 apart: slot 0 at x 120, slot 1 at 360, slot 2 at 600.
            GameObject goPreview = Make("Preview" + i, goScreen, 120f + 240f * i, 700f);
            foreach (string sPiece in sPieces)
            {
                // Preview pieces carry the slot in their names, Face0, Face1, Face2, so they
                // differ from the live pieces' names.
                GameObject go = Make(sPiece + i, goPreview);
                go.AddComponent<Image>();
                ((GameObject[])slc.GetType().GetField("GO_Data" + sPiece).GetValue(slc))[i] = go;
            }
            // Each slot starts with its unselected marker showing and its selected one hidden.
            slc.GO_DataSelected[i] = Make("Selected" + i, goScreen, 120f + 240f * i, 300f, false);
            slc.GO_DataUnselected[i] = Make("Unselected" + i, goScreen, 120f + 240f * i, 300f);
            slc.Txt_Data[i] = Label("Data" + i, goScreen);
            // iSlot is the per-slot copy the lambda captures, as with the category buttons.
            MakeButton("Slot" + i, goScreen, () => slc.OnSelectedSlot(iSlot));
        }
        MakeButton("Next", goScreen, slc.OnClickNext);
        MakeButton("Before", goScreen, slc.OnClickBefore);
        MakeButton("Save", goScreen, slc.OnClickSave);
        MakeButton("Load", goScreen, slc.OnClickLoad);
        MakeButton("DeleteData", goScreen, slc.OnClickDeleteData);
        MakeButton("SaveLoadExit", goScreen, slc.OnClickSaveLoadExit);
        return slc;
    }

    private static InfoController BuildInfo(SoundsController sc, GameController gc, InAppController iap, SaveLoadController slc)
    {
        GameObject goPanel = Make("InfoPanel", null, 360f, 640f, false);
        // Active at load so that its Awake runs; the game hides it at start.
        GameObject goWindow = MakeWindow("InfoWindow");
        goWindow.SetActive(true);
        InfoController ic = goWindow.AddComponent<InfoController>();
        ic.SC_Sounds = sc;
        ic.GO_Panel = goPanel;
        ic.GO_Window = goWindow;
        ic.Txt_Info = Label("InfoText", goWindow);
        ic.GO_ButtonOkay = MakeButton("Okay", goWindow, ic.OnClickClose);
        ic.GO_ButtonCancel = MakeButton("Cancel", goWindow, ic.OnClickClose);
        ic.GO_ButtonAccept = MakeButton("Accept", goWindow, ic.OnClickWarning);
        ic.GO_ButtonDeleteAllItems = MakeButton("DeleteAllItems", goWindow, ic.OnClickDeleteAllItems);
        ic.GO_ButtonDeleteSave = MakeButton("DeleteSave", goWindow, ic.OnClickDeleteSaveData);
        ic.GO_ButtonOverwrite = MakeButton("Overwrite", goWindow, ic.OnClickOverwrite);
        ic.GC_Controller = gc;
        ic.IAP_Controller = iap;
        ic.SL_Controller = slc;
        // The info window is reached from both the game and the save/load controllers.
        gc.IC_Info = ic;
        slc.IC_Controller = ic;
        return ic;
    }

    private static void BuildSetting(SoundsController sc, GameController gc, InfoController ic)
    {
        GameObject goPanel = Make("SettingPanel", null, 360f, 640f, false);
        GameObject goWindow = MakeWindow("SettingWindow");
        SettingController stc = goWindow.AddComponent<SettingController>();
        stc.SC_Sounds = sc;
        stc.IC_Info = ic;
        stc.GO_Panel = goPanel;
        stc.GO_Window = goWindow;
        stc.Txt_Music = Label("MusicLabel", goWindow);
        stc.S_MusicVolume = Make("MusicVolume", goWindow).AddComponent<Slider>();
        // The new value is dropped; the handlers take none and are called on each change.
        stc.S_MusicVolume.onValueChanged.AddListener(f => stc.Slider_MusicVolume());
        stc.Txt_Sound = Label("SoundLabel", goWindow);
        stc.S_SoundVolume = Make("SoundVolume", goWindow).AddComponent<Slider>();
        stc.S_SoundVolume.onValueChanged.AddListener(f => stc.Slider_SoundVolume());
        stc.Txt_Language = Label("LanguageLabel", goWindow);
        stc.D_Language = Make("Language", goWindow).AddComponent<Dropdown>();
        // The drop-down passes its index, the value kept for Language: 0 other, 1 Japan, 2 Korea.
        stc.D_Language.onValueChanged.AddListener(stc.OnChangeLanguage);
        stc.Txt_Coupon = Label("CouponLabel", goWindow);
        // The coupon input is a plain Text, so Program's set command fills it directly.
        stc.Txt_CouponValue = Label("CouponInput", goWindow);
        MakeButton("CouponOk", goWindow, stc.OnClickCoupon);
        MakeButton("SettingClose", goWindow, stc.OnClickClose);
        gc.GO_WindowSetting = goWindow;
    }

    private static void BuildTutorial(SoundsController sc, GameController gc)
    {
        GameObject goPanel = Make("TutorialPanel", null, 360f, 640f, false);
        GameObject goWindow = MakeWindow("TutorialWindow");
        TutorialController tc = goWindow.AddComponent<TutorialController>();
        tc.SC_Sounds = sc;
        tc.GO_Panel = goPanel;
        tc.GO_Window = goWindow;
        tc.Img_Capture = Make("Capture", goWindow).AddComponent<Image>();
        tc.Txt_Title = Label("TutorialTitle", goWindow);
        tc.Txt_Page = Label("TutorialPage", goWindow);
        tc.Txt_Tutorial1 = Label("Tutorial1", goWindow);
        // Tutorial2Text is a child of Tutorial2, so hiding GO_2 hides its text with it.
        tc.GO_2 = Make("Tutorial2", goWindow);
        tc.Txt_Tutorial2 = Label("Tutorial2Text", tc.GO_2);
        MakeButton("TutorialNext", goWindow, tc.OnClickNext);
        MakeButton("TutorialPrev", goWindow, tc.OnClickPrev);
        MakeButton("TutorialClose", goWindow, tc.OnClickClose);
        gc.GO_WindowTutorial = goWindow;
    }
}
