/*
 * Drives a save/load screen with 300 numbered saves, shown three per page over 100 pages. Each
 * save lives in memory in sSaveData as either the marker "empty" or a Base64 string of a
 * BinaryFormatter-serialized SaveData, and is mirrored in ObscuredPrefs under "SaveData" plus its
 * number. Start must run before InitSaveLoad, which opens on the save number held by the
 * Singleton. Paging and column clicks then move iCurrentData, the number that save, load and
 * delete act on. Saving reads the live figure and the GameController's item lists into SD_Data,
 * and loading hands each stored code back to the GameController by category number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// MonoBehaviour wired in the Inspector. Every GO_Data* array and the highlight arrays are indexed
/// by visible column (0 to 2), not by save number, so each needs at least iSlotMax entries.
/// </summary>
public class SaveLoadController : MonoBehaviour
{
    // Singleton
    private Singleton       S_Singleton;

    // Controller
    public SoundsController SC_Sounds;
    /// <summary>
    /// Owns the item catalogue PD_Data, the live lists of multi items, and the calls that actually
    /// place clothes and items on the main figure.
    /// </summary>
    public GameController   GC_Controller;
    /// <summary>
    /// The click handlers pass the delete, overwrite and empty-load cases to it instead of acting
    /// on them directly.
    /// </summary>
    public InfoController   IC_Controller;

    // Object
    public GameObject       GO_SaveLoad;
    /// <summary>
    /// Shows the one-based page against the page count, e.g. "3 / 100".
    /// </summary>
    public Text             Txt_Page;

    /// <summary>
    /// With iSlotMax at 3, save numbers run from 0 to 299, and zero-based page p shows numbers 3p,
    /// 3p+1 and 3p+2.
    /// </summary>
    private int             iSavePageMax = 100;
	/// <summary>
	/// This is also the number of preview columns. InitSaveLoad and the paging handlers assume
	/// exactly three, through iSlot1 to iSlot3 and Txt_Data[0] to Txt_Data[2].
	/// </summary>
	private int				iSlotMax           = 3;

    // SaveData
    private int             iSaveDataMax;
    /// <summary>
    /// Holds one entry per save number: "empty" marks a free save, and anything else is Base64 of a
    /// serialized SaveData. Each write here is paired with an ObscuredPrefs write under the same
    /// key.
    /// </summary>
    private string[]        sSaveData;
    /// <summary>
    /// Absolute save number (0 to 299) that save, load and delete target. It can lie on a page
    /// other than the one shown.
    /// </summary>
    private int             iCurrentData;
    /// <summary>
    /// Zero-based page on screen. It stays in step with iSlot1, which equals iCurrentPage * 3 after
    /// InitSaveLoad and after every page move.
    /// </summary>
    private int             iCurrentPage;
    /// <summary>
    /// Column (0 to 2) whose highlight belongs to iCurrentData; iSlot1 + iSlotSelected equals
    /// iCurrentData.
    /// </summary>
    private int             iSlotSelected;
    /// <summary>
    /// The three save numbers shown in columns 0, 1 and 2. They are always consecutive, and the
    /// paging handlers shift all three together.
    /// </summary>
    private int             iSlot1;
    private int             iSlot2;
    private int             iSlot3;
    /// <summary>
    /// Scratch SaveData shared by saving, loading and previews. LoadSlot replaces it on every
    /// non-empty preview, so after a page change it holds the last non-empty save drawn.
    /// </summary>
    private SaveData        SD_Data;

    // Clothes
    private Vector2         V_ClothesSize;
    /// <summary>
    /// Scratch values that LoadClothes fills from a catalogue entry before applying them to a
    /// preview's RectTransform. The Vector2 assigned in Start reaches this Vector3 with z set to 0.
    /// </summary>
    private Vector3         V_ClothesPosition;

    // Save + Load
    public GameObject[]     GO_DataSelected;
    /// <summary>
    /// One highlight pair per column. The handlers switch each pair together so that only one
    /// object of the pair is active.
    /// </summary>
    public GameObject[]     GO_DataUnselected;

    /// <summary>
    /// Parts of the live figure. SaveData reads their active state, sprite or animator name, and
    /// local position; OnClickLoad restores them through GC_Controller or hides them.
    /// </summary>
    public GameObject       GO_HairBack;
    public GameObject       GO_FaceAdorment;
    public GameObject       GO_Face;
    public GameObject       GO_Shirt;
    public GameObject       GO_Pants;
    public GameObject       GO_Onepiece;
    public GameObject       GO_Pose;
    public GameObject       GO_HairFront;
    public GameObject       GO_Socks;
    public GameObject       GO_Shoes;
    public GameObject       GO_AccGlass;
    public GameObject       GO_AccHairband;
    public GameObject       GO_AccNecklace;
    public GameObject       GO_AccEarring;
    public GameObject       GO_AccBag;

    // Save + Load Data
    public Text[]           Txt_Data;

    /// <summary>
    /// Preview parts, one per column. GO_DataBody is only read in LoadClothes, as an anchor for
    /// draw order.
    /// </summary>
    public GameObject[]     GO_DataBody;
    public GameObject[]     GO_DataHairBack;
    public GameObject[]     GO_DataFaceAdorment;
    public GameObject[]     GO_DataFace;  
    public GameObject[]     GO_DataShirt;  
    public GameObject[]     GO_DataPants;    
    public GameObject[]     GO_DataOnepiece;    
    public GameObject[]     GO_DataPose;    
    public GameObject[]     GO_DataHairFront;    
    public GameObject[]     GO_DataSocks;    
    public GameObject[]     GO_DataShoes;    
    public GameObject[]     GO_DataAccGlass;    
    public GameObject[]     GO_DataAccHairband;    
    public GameObject[]     GO_DataAccNecklace;    
    public GameObject[]     GO_DataAccEarring; 
    public GameObject[]     GO_DataAccBag;                                                  

    // Start is called before the first frame update
    void Start()
    {
        // Singleton
        S_Singleton = Singleton.instance;

        // 100 pages times 3 columns gives 300 save numbers.
        iSaveDataMax = iSavePageMax * iSlotMax;

        // SaveData
        sSaveData = new string[iSaveDataMax];

        for (int i = 0; i < iSaveDataMax; ++i)
        {
            // A key that was never written reads back as the default "empty", so on first run all
            // 300 saves are free.
            sSaveData[i] = ObscuredPrefs.GetString("SaveData" + i, "empty");
        }

        SD_Data = new SaveData();
        // SaveData later writes into SD_Data's multi-item arrays by index, so they must be sized
        // before the first save.
        SD_Data.InitItems(GC_Controller.GetMaxItemCount());

        // Clothes 
        V_ClothesSize     = new Vector2(0.0f, 0.0f);
        // Assigning a Vector2 to the Vector3 field converts it implicitly, with z set to 0.
        V_ClothesPosition = new Vector2(0.0f, 0.0f);
    }

    /// <summary>
    /// Releases every reference the component holds. The loop indexes each preview and highlight
    /// array from 0 to iSlotMax - 1, so all of them need at least three entries here as well.
    /// </summary>
    private void OnDestroy()
    {
        // Singleton
        S_Singleton = null;

        // Controller
        SC_Sounds = null;
        GC_Controller = null;
        IC_Controller = null;

        // Object
        GO_SaveLoad = null;

        Txt_Data = null;
        Txt_Page = null;

        GO_HairBack = null;
        GO_FaceAdorment = null;
        GO_Face = null;
        GO_Shirt = null;
        GO_Pants = null;
        GO_Onepiece = null;
        GO_Pose = null;
        GO_HairFront = null;
        GO_Socks = null;
        GO_Shoes = null;
        GO_AccGlass = null;
        GO_AccHairband = null;
        GO_AccNecklace = null;
        GO_AccEarring = null;
        GO_AccBag = null;

		for(int i = 0; i < iSlotMax; ++i )
		{
			GO_DataBody[i]          = null;
			GO_DataHairBack[i]      = null;
			GO_DataFaceAdorment[i]  = null;
			GO_DataFace[i]          = null;
			GO_DataShirt[i]         = null;       
			GO_DataPants[i]         = null;            
			GO_DataOnepiece[i]      = null;             
			GO_DataPose[i]          = null;          
			GO_DataHairFront[i]     = null;              
			GO_DataSocks[i]         = null;            
			GO_DataShoes[i]         = null;            
			GO_DataAccGlass[i]      = null;              
			GO_DataAccHairband[i]   = null;                 
			GO_DataAccNecklace[i]   = null;                 
			GO_DataAccEarring[i]    = null;               
			GO_DataAccBag[i]        = null;                   

			GO_DataSelected[i]      = null;           
			GO_DataUnselected[i]    = null;             
		}
    }

    // Update is called once per frame
    void Update()
    {
        // Escape closes the screen only while no info popup is open, so the key does not close the
        // screen beneath a popup.
        if(!S_Singleton.GetShowInfoPopup())
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                OnClickSaveLoadExit();
            }
        }
    }

    /// <summary>
    /// Opens the screen on the page holding the Singleton's current save. For example, current data
    /// 7 gives page 7 / 3 = 2 and 7 % 3 = 1. Column 1 is highlighted, the columns show saves 6, 7
    /// and 8, labelled "7", "8" and "9", and the page reads "3 / 100".
    /// </summary>
    public void InitSaveLoad()
    {
        GO_SaveLoad.SetActive(true);

        iCurrentData  = S_Singleton.GetCurrentData();
        iCurrentPage  = iCurrentData / iSlotMax;

        // The remainder picks the column. The other two save numbers are laid out around
        // iCurrentData so that iSlot1 always starts the page.
        if(iCurrentData % iSlotMax == 0)
        {
            iSlotSelected = 0;
            iSlot1        = iCurrentData;
            iSlot2        = iCurrentData + 1;
            iSlot3        = iCurrentData + 2;

            // Only the chosen column is switched on here. The other columns rely on
            // OnClickSaveLoadExit, which resets all three to unselected when the screen closes.
            GO_DataUnselected[0].SetActive(false);
            GO_DataSelected[0].SetActive(true);
        }
        else if(iCurrentData % iSlotMax == 1)
        {
            iSlotSelected = 1;
            iSlot1        = iCurrentData - 1;
            iSlot2        = iCurrentData;
            iSlot3        = iCurrentData + 1;

            GO_DataUnselected[1].SetActive(false);
            GO_DataSelected[1].SetActive(true);
        }
        else
        {
            iSlotSelected = 2;
            iSlot1        = iCurrentData - 2;
            iSlot2        = iCurrentData - 1;
            iSlot3        = iCurrentData;

            GO_DataUnselected[2].SetActive(false);
            GO_DataSelected[2].SetActive(true);
        }

        // Labels are one-based and derived from iSlot1 alone, since the three numbers are
        // consecutive.
        Txt_Data[0].text = (iSlot1 + 1).ToString();
        Txt_Data[1].text = (iSlot1 + 2).ToString();
        Txt_Data[2].text = (iSlot1 + 3).ToString();
        Txt_Page.text    = (iCurrentPage + 1).ToString() + " / " + iSavePageMax.ToString();

        // Each column is drawn from its own save number; an empty save gets the default look.
        LoadSlot(0, iSlot1);
        LoadSlot(1, iSlot2);
        LoadSlot(2, iSlot3);
    }

    // Event
    public void OnClickSaveLoadExit()
    {
        // The click sound plays before any state changes.
        SC_Sounds.PlayClick();

        // All highlights are cleared so the next InitSaveLoad, which turns on only one column,
        // starts from a clean set.
        for(int i = 0; i < iSlotMax; ++i)
        {
            GO_DataSelected[i].SetActive(false);
            GO_DataUnselected[i].SetActive(true);
        }

        GO_SaveLoad.SetActive(false);
        // Control returns to the GameController once the screen object is hidden.
        GC_Controller.SaveLoadExit();

        Debug.Log("123123123");
    }

    /// <summary>
    /// iParam is the clicked column, expected to be 0 to 2 as in the switch below. The highlight
    /// moves to that column, and iCurrentData becomes the save number that column shows on the
    /// current page.
    /// </summary>
    public void OnSelectedSlot(int iParam)
    {
        SC_Sounds.PlayClick();
        
        // The old highlight is cleared before iSlotSelected changes, because these lines index the
        // previous column.
        GO_DataSelected[iSlotSelected].SetActive(false);
        GO_DataUnselected[iSlotSelected].SetActive(true);

        iSlotSelected = iParam;

        GO_DataSelected[iSlotSelected].SetActive(true);
        GO_DataUnselected[iSlotSelected].SetActive(false);

        switch (iSlotSelected)
        {
            case 0:
                iCurrentData = iSlot1;
                break;
            case 1:
                iCurrentData = iSlot2;
                break;
            case 2:
                iCurrentData = iSlot3;
                break;
        }

        Debug.Log("123123123");
    }

    /// <summary>
    /// Moves forward one page by shifting all three column numbers by iSlotMax. The click sound
    /// plays even when the last page blocks the move.
    /// </summary>
    public void OnClickNext()
    {
        SC_Sounds.PlayClick();

        // On the last page, index 99, 99 + 1 >= 100 stops the move.
        if(iCurrentPage + 1 >= iSavePageMax)
        {
            return;
        }

        // The highlight is hidden first, because the new page may not contain iCurrentData.
        GO_DataSelected[iSlotSelected].SetActive(false);
        GO_DataUnselected[iSlotSelected].SetActive(true);

        ++iCurrentPage;
        // Adding 3 to each number keeps the columns consecutive; page 2 (6, 7, 8) becomes page 3
        // (9, 10, 11).
        iSlot1 = iSlot1 + iSlotMax;
        iSlot2 = iSlot2 + iSlotMax;
        iSlot3 = iSlot3 + iSlotMax;

        // The highlight comes back only on the page holding iCurrentData. iSlotSelected still
        // names the right column there, since neither it nor iCurrentData changes while paging.
        if(iCurrentData == iSlot1 || iCurrentData == iSlot2 || iCurrentData == iSlot3)
        {
            GO_DataSelected[iSlotSelected].SetActive(true);
            GO_DataUnselected[iSlotSelected].SetActive(false);
        }      

        Txt_Page.text    = (iCurrentPage + 1).ToString() + " / " + iSavePageMax.ToString();
        Txt_Data[0].text = (iSlot1 + 1).ToString();
        Txt_Data[1].text = (iSlot1 + 2).ToString();
        Txt_Data[2].text = (iSlot1 + 3).ToString();

        LoadSlot(0, iSlot1);
        LoadSlot(1, iSlot2);
        LoadSlot(2, iSlot3);

        Debug.Log("123123123");
    }

    /// <summary>
    /// Mirrors OnClickNext in the other direction, stopping at page 0.
    /// </summary>
    public void OnClickBefore()
    {
        SC_Sounds.PlayClick();

        // On page 0, 0 - 1 < 0 stops the move.
        if(iCurrentPage - 1 < 0)
        {
            return;
        }

        GO_DataSelected[iSlotSelected].SetActive(false);
        GO_DataUnselected[iSlotSelected].SetActive(true);

        --iCurrentPage;
        // Subtracting 3 from each number keeps the columns consecutive and never goes below save
        // 0, since page 0 is blocked above.
        iSlot1 = iSlot1 - iSlotMax;
        iSlot2 = iSlot2 - iSlotMax;
        iSlot3 = iSlot3 - iSlotMax;

        if(iCurrentData == iSlot1 || iCurrentData == iSlot2 || iCurrentData == iSlot3)
        {
            GO_DataSelected[iSlotSelected].SetActive(true);
            GO_DataUnselected[iSlotSelected].SetActive(false);
        }        

        Txt_Page.text    = (iCurrentPage + 1).ToString() + " / " + iSavePageMax.ToString();
        Txt_Data[0].text = (iSlot1 + 1).ToString();
        Txt_Data[1].text = (iSlot1 + 2).ToString();
        Txt_Data[2].text = (iSlot1 + 3).ToString();

        LoadSlot(0, iSlot1);
        LoadSlot(1, iSlot2);
        LoadSlot(2, iSlot3);

        Debug.Log("123123123");
    }

    /// <summary>
    /// Only raises the delete prompt; the stored save changes in DeleteData.
    /// </summary>
    public void OnClickDeleteData()
    {
        SC_Sounds.PlayClick();

        IC_Controller.DeleteSave();

        Debug.Log("123123123");
    }

    public void DeleteData()
    {
        // The slot deleted is the current data slot, the one Save and Load act on. Its preview is
        // cleared only while its page is shown.
        int iData = iCurrentData;

        // When the save is visible, its column is reset to the default face "A0000" and front hair
        // "C0000" with every other part hidden, the same look LoadSlot gives an empty save.
        if(iCurrentData == iSlot1 || iCurrentData == iSlot2 || iCurrentData == iSlot3)
        {
            GO_DataHairBack[iSlotSelected].SetActive(false);
            GO_DataFaceAdorment[iSlotSelected].SetActive(false);        
            GO_DataShirt[iSlotSelected].SetActive(false);        
            GO_DataPants[iSlotSelected].SetActive(false);        
            GO_DataOnepiece[iSlotSelected].SetActive(false);        
            GO_DataPose[iSlotSelected].SetActive(false);        
            GO_DataSocks[iSlotSelected].SetActive(false);        
            GO_DataShoes[iSlotSelected].SetActive(false);        
            GO_DataAccGlass[iSlotSelected].SetActive(false);        
            GO_DataAccHairband[iSlotSelected].SetActive(false);        
            GO_DataAccNecklace[iSlotSelected].SetActive(false);        
            GO_DataAccEarring[iSlotSelected].SetActive(false);        
            GO_DataAccBag[iSlotSelected].SetActive(false);       

            LoadClothes(GO_DataFace[iSlotSelected], 0, "A0000"); 
            LoadClothes(GO_DataHairFront[iSlotSelected], 2, "C0000"); 

            if(iSlotSelected == 0)
            {
                iData = iSlot1;
            }
            else if(iSlotSelected == 1)
            {
                iData = iSlot2;
            }
            else if(iSlotSelected == 2)
            {
                iData = iSlot3;
            }
        }

		// The slot is marked free both in memory and in stored prefs, and the prefs are written out
		// at once.
		sSaveData[iData] = "empty";

		ObscuredPrefs.SetString("SaveData" + iData, "empty");
		ObscuredPrefs.Save();
    }

    /// <summary>
    /// A save that already holds data goes through the overwrite prompt, and only a free one is
    /// written at once.
    /// </summary>
    public void OnClickSave()
    {
        SC_Sounds.PlayClick();
        
        // Occupancy is judged solely by the "empty" marker in memory.
        if(sSaveData[iCurrentData] != "empty")
        {
            IC_Controller.SaveOverwrite();
        }
        else
        {
            SaveData();
        }
    }

    /// <summary>
    /// Builds SD_Data from the live figure and stores it under iCurrentData. A hidden part is
    /// stored as "none". A shown part stores its sprite name, or its animator controller's name
    /// when the fifth character of the sprite name is not '0', together with its local position
    /// truncated to whole units. Face and front hair have no "none" case and are always read.
    /// </summary>
    public void SaveData()
    {
        if(GO_HairBack.activeSelf == true)
        {
            SD_Data.sHairBack = GO_HairBack.GetComponent<Image>().sprite.name;

            // Index 4 flags animated items. For example, a sprite "A0000" keeps its name, while
            // one with '1' at index 4, such as "A0001", is replaced by the Animator's controller
            // name. A name shorter than five characters throws here.
            if(SD_Data.sHairBack.Substring(4, 1) != "0")
            {
                SD_Data.sHairBack = GO_HairBack.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            // The cast truncates toward zero, so 12.7 becomes 12 and -3.4 becomes -3.
            SD_Data.iHairBackX = (int)GO_HairBack.transform.localPosition.x;
            SD_Data.iHairBackY = (int)GO_HairBack.transform.localPosition.y;
        }
        else
        {
            SD_Data.sHairBack = "none";
        }

        if(GO_FaceAdorment.activeSelf == true)
        {
            SD_Data.sFaceAdorment = GO_FaceAdorment.GetComponent<Image>().sprite.name;

            if(SD_Data.sFaceAdorment.Substring(4, 1) != "0")
            {
                SD_Data.sFaceAdorment = GO_FaceAdorment.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iFaceAdormentX = (int)GO_FaceAdorment.transform.localPosition.x;
            SD_Data.iFaceAdormentY = (int)GO_FaceAdorment.transform.localPosition.y;
        }
        else
        {
            SD_Data.sFaceAdorment = "none";
        }

        // The face is read without checking activeSelf, so OnClickLoad and LoadSlot can always
        // load it.
        SD_Data.sFace = GO_Face.GetComponent<Image>().sprite.name;

        if(SD_Data.sFace.Substring(4, 1) != "0")
        {
            SD_Data.sFace = GO_Face.GetComponent<Animator>().runtimeAnimatorController.name;
        }

        SD_Data.iFaceX = (int)GO_Face.transform.localPosition.x;
        SD_Data.iFaceY = (int)GO_Face.transform.localPosition.y;

        if(GO_Shirt.activeSelf == true)
        {
            SD_Data.sShirt = GO_Shirt.GetComponent<Image>().sprite.name;

            if(SD_Data.sShirt.Substring(4, 1) != "0")
            {
                SD_Data.sShirt = GO_Shirt.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iShirtX = (int)GO_Shirt.transform.localPosition.x;
            SD_Data.iShirtY = (int)GO_Shirt.transform.localPosition.y;
        }
        else
        {
            SD_Data.sShirt = "none";
        }

 
        if(GO_Pants.activeSelf == true)
        {
            SD_Data.sPants = GO_Pants.GetComponent<Image>().sprite.name;

            if(SD_Data.sPants.Substring(4, 1) != "0")
            {
                SD_Data.sPants = GO_Pants.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iPantsX = (int)GO_Pants.transform.localPosition.x;
            SD_Data.iPantsY = (int)GO_Pants.transform.localPosition.y;
        }
        else
        {
            SD_Data.sPants = "none";
        }

        if(GO_Onepiece.activeSelf == true)
        {
            SD_Data.sOnepiece = GO_Onepiece.GetComponent<Image>().sprite.name;

            if(SD_Data.sOnepiece.Substring(4, 1) != "0")
            {
                SD_Data.sOnepiece = GO_Onepiece.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iOnepieceX = (int)GO_Onepiece.transform.localPosition.x;
            SD_Data.iOnepieceY = (int)GO_Onepiece.transform.localPosition.y;
        }
        else
        {
            SD_Data.sOnepiece = "none";
        }

        if(GO_Pose.activeSelf == true)
        {
            SD_Data.sPose = GO_Pose.GetComponent<Image>().sprite.name;

            if(SD_Data.sPose.Substring(4, 1) != "0")
            {
                SD_Data.sPose = GO_Pose.GetComponent<Animator>().runtimeAnimatorController.name;
            }
        
            SD_Data.iPoseX = (int)GO_Pose.transform.localPosition.x;
            SD_Data.iPoseY = (int)GO_Pose.transform.localPosition.y;
        }
        else
        {
            SD_Data.sPose = "none";
        }

        // Front hair, like the face, is always stored, since both loaders apply it
        // unconditionally.
        SD_Data.sHairFront = GO_HairFront.GetComponent<Image>().sprite.name;

        if(SD_Data.sHairFront.Substring(4, 1) != "0")
        {
            SD_Data.sHairFront = GO_HairFront.GetComponent<Animator>().runtimeAnimatorController.name;
        }

        SD_Data.iHairFrontX = (int)GO_HairFront.transform.localPosition.x;
        SD_Data.iHairFrontY = (int)GO_HairFront.transform.localPosition.y;

        if(GO_Socks.activeSelf == true)
        {
            SD_Data.sSocks = GO_Socks.GetComponent<Image>().sprite.name;

            if(SD_Data.sSocks.Substring(4, 1) != "0")
            {
                SD_Data.sSocks = GO_Socks.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iSocksX = (int)GO_Socks.transform.localPosition.x;
            SD_Data.iSocksY = (int)GO_Socks.transform.localPosition.y;
        }
        else
        {
            SD_Data.sSocks = "none";
        }

        if(GO_Shoes.activeSelf == true)
        {
            SD_Data.sShoes = GO_Shoes.GetComponent<Image>().sprite.name;

            if(SD_Data.sShoes.Substring(4, 1) != "0")
            {
                SD_Data.sShoes = GO_Shoes.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iShoesX = (int)GO_Shoes.transform.localPosition.x;
            SD_Data.iShoesY = (int)GO_Shoes.transform.localPosition.y;
        }
        else
        {
            SD_Data.sShoes = "none";
        }

        if(GO_AccGlass.activeSelf == true)
        {
            SD_Data.sAccGlass = GO_AccGlass.GetComponent<Image>().sprite.name;

            if(SD_Data.sAccGlass.Substring(4, 1) != "0")
            {
                SD_Data.sAccGlass = GO_AccGlass.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iAccGlassX = (int)GO_AccGlass.transform.localPosition.x;
            SD_Data.iAccGlassY = (int)GO_AccGlass.transform.localPosition.y;
        }
        else
        {
            SD_Data.sAccGlass = "none";
        }

        if(GO_AccHairband.activeSelf == true)
        {
            SD_Data.sAccHairband = GO_AccHairband.GetComponent<Image>().sprite.name;

            if(SD_Data.sAccHairband.Substring(4, 1) != "0")
            {
                SD_Data.sAccHairband = GO_AccHairband.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iAccHairbandX = (int)GO_AccHairband.transform.localPosition.x;
            SD_Data.iAccHairbandY = (int)GO_AccHairband.transform.localPosition.y;
        }
        else
        {
            SD_Data.sAccHairband = "none";
        }

        if(GO_AccNecklace.activeSelf == true)
        {
            SD_Data.sAccNecklace = GO_AccNecklace.GetComponent<Image>().sprite.name;

            if(SD_Data.sAccNecklace.Substring(4, 1) != "0")
            {
                SD_Data.sAccNecklace = GO_AccNecklace.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iAccNecklaceX = (int)GO_AccNecklace.transform.localPosition.x;
            SD_Data.iAccNecklaceY = (int)GO_AccNecklace.transform.localPosition.y;
        }
        else
        {
            SD_Data.sAccNecklace = "none";
        }

        if(GO_AccEarring.activeSelf == true)
        {
            SD_Data.sAccEarring = GO_AccEarring.GetComponent<Image>().sprite.name;

            if(SD_Data.sAccEarring.Substring(4, 1) != "0")
            {
                SD_Data.sAccEarring = GO_AccEarring.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iAccEarringX = (int)GO_AccEarring.transform.localPosition.x;
            SD_Data.iAccEarringY = (int)GO_AccEarring.transform.localPosition.y;
        }
        else
        {
            SD_Data.sAccEarring = "none";
        }

        if(GO_AccBag.activeSelf == true)
        {
            SD_Data.sAccBag = GO_AccBag.GetComponent<Image>().sprite.name;

            if(SD_Data.sAccBag.Substring(4, 1) != "0")
            {
                SD_Data.sAccBag = GO_AccBag.GetComponent<Animator>().runtimeAnimatorController.name;
            }

            SD_Data.iAccBagX = (int)GO_AccBag.transform.localPosition.x;
            SD_Data.iAccBagY = (int)GO_AccBag.transform.localPosition.y;
        }
        else
        {
            SD_Data.sAccBag = "none";
        }

        // Clears entries up to the old count left by the last save or by a deserialized preview,
        // before new counts are set below.
        if(SD_Data.iCountEtc > 0)
        {
            for(int i = 0; i < SD_Data.iCountEtc; ++i)
            {
                SD_Data.sEtc[i]  = null;
                SD_Data.iEtcX[i] = 0;
                SD_Data.iEtcY[i] = 0;
            }

            SD_Data.iCountEtc = 0;
        }

        if(SD_Data.iCountSpeechBubble > 0)
        {
            for(int i = 0; i < SD_Data.iCountSpeechBubble; ++i)
            {
                SD_Data.sSpeechBubble[i]  = null;
                SD_Data.iSpeechBubbleX[i] = 0;
                SD_Data.iSpeechBubbleY[i] = 0;
            }

            SD_Data.iCountSpeechBubble = 0;
        }

        if(SD_Data.iCountFont > 0)
        {
            for(int i = 0; i < SD_Data.iCountFont; ++i)
            {
                SD_Data.sFont[i]  = null;
                SD_Data.iFontX[i] = 0;
                SD_Data.iFontY[i] = 0;
            }

            SD_Data.iCountFont = 0;
        }

        // These are the GameController's live lists of freely placed items, copied below in list
        // order.
        List<GameObject> LEtc          = GC_Controller.GetListEtc();
        List<GameObject> LSpeechBubble = GC_Controller.GetListSpeechBubble();
        List<GameObject> LFont         = GC_Controller.GetListFont();

        if(LEtc.Count > 0)
        {
            // The lists are copied into SD_Data's arrays by index, so each list must fit the array
            // lengths SD_Data currently has.
            SD_Data.iCountEtc = LEtc.Count;

            for(int i = 0; i < LEtc.Count; ++i)
            {
                SD_Data.sEtc[i] = LEtc[i].GetComponent<Image>().sprite.name;

                if(SD_Data.sEtc[i].Substring(4, 1) != "0")
                {
                    SD_Data.sEtc[i] = LEtc[i].GetComponent<Animator>().runtimeAnimatorController.name;
                }

                SD_Data.iEtcX[i] = (int)LEtc[i].transform.localPosition.x;
                SD_Data.iEtcY[i] = (int)LEtc[i].transform.localPosition.y;
            }
        }

        if(LSpeechBubble.Count > 0)
        {
            SD_Data.iCountSpeechBubble = LSpeechBubble.Count;

            for(int i = 0; i < LSpeechBubble.Count; ++i)
            {
                SD_Data.sSpeechBubble[i] = LSpeechBubble[i].GetComponent<Image>().sprite.name;

                if(SD_Data.sSpeechBubble[i].Substring(4, 1) != "0")
                {
                    SD_Data.sSpeechBubble[i] = LSpeechBubble[i].GetComponent<Animator>().runtimeAnimatorController.name;
                }

                SD_Data.iSpeechBubbleX[i] = (int)LSpeechBubble[i].transform.localPosition.x;
                SD_Data.iSpeechBubbleY[i] = (int)LSpeechBubble[i].transform.localPosition.y;
            }
        }     

        if(LFont.Count > 0)
        {
            SD_Data.iCountFont = LFont.Count;

            for(int i = 0; i < LFont.Count; ++i)
            {
                SD_Data.sFont[i] = LFont[i].GetComponent<Image>().sprite.name;

                if(SD_Data.sFont[i].Substring(4, 1) != "0")
                {
                    SD_Data.sFont[i] = LFont[i].GetComponent<Animator>().runtimeAnimatorController.name;
                }

                SD_Data.iFontX[i] = (int)LFont[i].transform.localPosition.x;
                SD_Data.iFontY[i] = (int)LFont[i].transform.localPosition.y;
            }
        }

        // Only the background's index is stored; OnClickLoad passes it back to AppliedBackground.
        SD_Data.iBackgroundIndex = GC_Controller.GetBackgroundIndex();
        
        // saveData
        BinaryFormatter         bFormatter = new BinaryFormatter();
        MemoryStream            mStream = new MemoryStream();

        // The whole SaveData object graph is serialized, including the cleared array entries past
        // each count.
        bFormatter.Serialize(mStream, SD_Data);

        // GetBuffer hands over the stream's internal buffer, which may extend past the written
        // bytes. Deserialize stops at the end of the serialized object, so any unused tail is
        // never read.
        sSaveData[iCurrentData] = System.Convert.ToBase64String(mStream.GetBuffer());

		// Uses the same key pattern that Start reads, so the next launch sees this save.
		ObscuredPrefs.SetString("SaveData" + iCurrentData, sSaveData[iCurrentData]);
        // The Singleton remembers this number, and the next InitSaveLoad opens on its page and
        // column.
        S_Singleton.SetCurrentData(iCurrentData);

        // This reloads the preview from the string just stored, so it shows what was actually
        // saved and replaces SD_Data with the deserialized copy. The slot's column is redrawn only
        // while its page is shown.
        if(iCurrentData == iSlot1 || iCurrentData == iSlot2 || iCurrentData == iSlot3)
        {
            LoadSlot(iSlotSelected, iCurrentData);
        }
    }

    /// <summary>
    /// Restores the main figure from iCurrentData. The order is face and hair, clothes,
    /// accessories, then the multi items after InitMultiItems, their names, and the background.
    /// Each category number passed to LoadData indexes PD_Data.
    /// </summary>
    public void OnClickLoad()
    {
        SC_Sounds.PlayClick();
        
        // A free save is only reported through IC_Controller, and the figure is left untouched.
        if(sSaveData[iCurrentData] == "empty")
        {
            IC_Controller.LoadEmpty();
            return;
        }

        // loadData
        BinaryFormatter         bFormatter = new BinaryFormatter();
        MemoryStream            mStream = new MemoryStream(System.Convert.FromBase64String(sSaveData[iCurrentData]));

        // The binder limits which types the stream may create; any other type makes Deserialize
        // throw before SD_Data is replaced.
        bFormatter.Binder = new SaveDataBinder();

        SD_Data = (SaveData)bFormatter.Deserialize(mStream);

		// Face
		LoadData(GO_Face, 0, SD_Data.sFace, SD_Data.iFaceX, SD_Data.iFaceY);

        // "none" means the part was hidden when saved, so it is hidden again rather than left as
        // it was.
        if(SD_Data.sFaceAdorment != "none")
        {
            LoadData(GO_FaceAdorment, 1, SD_Data.sFaceAdorment, SD_Data.iFaceAdormentX, SD_Data.iFaceAdormentY);
        }
        else
        {
            GO_FaceAdorment.SetActive(false);
        }

        // Hair
        LoadData(GO_HairFront, 2, SD_Data.sHairFront, SD_Data.iHairFrontX, SD_Data.iHairFrontY);

        if(SD_Data.sHairBack != "none")
        {
            LoadData(GO_HairBack, 3, SD_Data.sHairBack, SD_Data.iHairBackX, SD_Data.iHairBackY);
        }
        else
        {
            GO_HairBack.SetActive(false);
        }

        // Clothes
        if(SD_Data.sOnepiece != "none")
        {
            LoadData(GO_Onepiece, 4, SD_Data.sOnepiece, SD_Data.iOnepieceX, SD_Data.iOnepieceY);
        }
        else
        {
            GO_Onepiece.SetActive(false);
        }

        if(SD_Data.sShirt != "none")
        {
            LoadData(GO_Shirt, 5, SD_Data.sShirt, SD_Data.iShirtX, SD_Data.iShirtY);
        }
        else
        {
            GO_Shirt.SetActive(false);
        }

        if(SD_Data.sPants != "none")
        {
            // Pants have two categories: codes starting with "G" use 6 ('A' + 6 is 'G'), and all
            // others use 7.
            if(SD_Data.sPants.Substring(0, 1) == "G")
            {
                LoadData(GO_Pants, 6, SD_Data.sPants, SD_Data.iPantsX, SD_Data.iPantsY);
            }
            else
            {
                LoadData(GO_Pants, 7, SD_Data.sPants, SD_Data.iPantsX, SD_Data.iPantsY);
            }
        }
        else
        {
            GO_Pants.SetActive(false);
        }

        if(SD_Data.sPose != "none")
        {
            LoadData(GO_Pose, 8, SD_Data.sPose, SD_Data.iPoseX, SD_Data.iPoseY);       
        }
        else
        {
            GO_Pose.SetActive(false);
        }

        if(SD_Data.sSocks != "none")
        {
            LoadData(GO_Socks, 9, SD_Data.sSocks, SD_Data.iSocksX, SD_Data.iSocksY);    
        }
        else
        {
            GO_Socks.SetActive(false);
        }

        if(SD_Data.sShoes != "none")
        {
            LoadData(GO_Shoes, 10, SD_Data.sShoes, SD_Data.iShoesX, SD_Data.iShoesY);    
        }
        else
        {
            GO_Shoes.SetActive(false);
        }
        
        // Accessory
        if(SD_Data.sAccGlass != "none")
        {
            LoadData(GO_AccGlass, 11, SD_Data.sAccGlass, SD_Data.iAccGlassX, SD_Data.iAccGlassY);  
        }
        else
        {
            GO_AccGlass.SetActive(false);
        }

        if(SD_Data.sAccHairband != "none")
        {
            LoadData(GO_AccHairband, 12, SD_Data.sAccHairband, SD_Data.iAccHairbandX, SD_Data.iAccHairbandY);    
        }
        else
        {
            GO_AccHairband.SetActive(false);
        }

        if(SD_Data.sAccNecklace != "none")
        {
            LoadData(GO_AccNecklace, 13, SD_Data.sAccNecklace, SD_Data.iAccNecklaceX, SD_Data.iAccNecklaceY);    
        }
        else
        {
            GO_AccNecklace.SetActive(false);
        }

        if(SD_Data.sAccEarring != "none")
        {
            LoadData(GO_AccEarring, 14, SD_Data.sAccEarring, SD_Data.iAccEarringX, SD_Data.iAccEarringY);      
        }
        else
        {
            GO_AccEarring.SetActive(false);
        }

        if(SD_Data.sAccBag != "none")
        {
            LoadData(GO_AccBag, 15, SD_Data.sAccBag, SD_Data.iAccBagX, SD_Data.iAccBagY);    
        }
        else
        {
            GO_AccBag.SetActive(false);
        }

        // Etc
        GC_Controller.InitMultiItems();

        for(int i = 0; i < SD_Data.iCountEtc; ++i)
        {
            LoadDataMultiItems(16, SD_Data.sEtc[i], SD_Data.iEtcX[i], SD_Data.iEtcY[i]);    
        }

        for(int i = 0; i < SD_Data.iCountSpeechBubble; ++i)
        {
            LoadDataMultiItems(17, SD_Data.sSpeechBubble[i], SD_Data.iSpeechBubbleX[i], SD_Data.iSpeechBubbleY[i]);    
        }

        for(int i = 0; i < SD_Data.iCountFont; ++i)
        {
            LoadDataMultiItems(18, SD_Data.sFont[i], SD_Data.iFontX[i], SD_Data.iFontY[i]);    
        }

        // Each category's names are refreshed only if at least one of its items was loaded.
        if(SD_Data.iCountEtc > 0)
        {
            GC_Controller.LoadChangeItemsName(16);
        }

        if(SD_Data.iCountSpeechBubble > 0)
        {
            GC_Controller.LoadChangeItemsName(17);
        }

        if(SD_Data.iCountFont > 0)
        {
            GC_Controller.LoadChangeItemsName(18);
        }

        GC_Controller.AppliedBackground(SD_Data.iBackgroundIndex);

        // Recorded so the next InitSaveLoad opens on the loaded save.
        S_Singleton.SetCurrentData(iCurrentData);
        Debug.Log("123123123");
    }

	/// <summary>
	/// Finds the saved code in PD_Data[iCategory] and asks GC_Controller to place that entry at the
	/// saved position. Categories 1, 5 and 13 compare six characters and cut a seventh. Other
	/// categories compare five and cut a sixth, e.g. a six-character code in category 2 is looked
	/// up by its first five.
	/// </summary>
	private void LoadData(GameObject GO_Clothes, int iCategory, string sCode, int iPositionX, int iPositionY)
	{
		int 	iClothes = 0;

		if(iCategory == 1 || iCategory == 5 || iCategory == 13)
		{
			if(sCode.Length == 7)
			{
				sCode = sCode.Substring(0, 6);
			}
		}
		else
		{
			if(sCode.Length == 6)
			{
				sCode = sCode.Substring(0, 5);
			}
		}

		// The search stops at the first matching code. With no match, iClothes stays 0 and the
		// first catalogue entry is placed.
		for(int i = 0; i < GC_Controller.PD_Data[iCategory].Llist.Count; ++i)
		{
			if(sCode == GC_Controller.PD_Data[iCategory].Llist[i].sCode)
			{
				iClothes = i;
				break;
			}
		}

		GC_Controller.LoadClothes(GO_Clothes, iCategory, iClothes, iPositionX, iPositionY);  
	}

    /// <summary>
    /// Same lookup as LoadData for placed items, always on five-character codes. With no match,
    /// entry 0 is used.
    /// </summary>
    private void LoadDataMultiItems(int iCategory, string sCode, int iPositionX, int iPositionY)
	{
		int 	iItem = 0;

		if(sCode.Length == 6)
		{
			sCode = sCode.Substring(0, 5);
		}

		for(int i = 0; i < GC_Controller.PD_Data[iCategory].Llist.Count; ++i)
		{
			if(sCode == GC_Controller.PD_Data[iCategory].Llist[i].sCode)
			{
				iItem = i;
				break;
			}
		}

		GC_Controller.LoadMultiItems(iCategory, iItem, iPositionX, iPositionY);  
	}

    /// <summary>
    /// Draws column iSlot from save number iData. A non-empty save is deserialized into SD_Data,
    /// replacing it, and each part is set through LoadClothes. Saved positions are ignored here:
    /// each preview part takes its size and position from the catalogue.
    /// </summary>
    private void LoadSlot(int iSlot, int iData)
    {
        // An empty save shows the default face and front hair with every other part hidden.
        if(sSaveData[iData] == "empty")
        {
            LoadClothes(GO_DataFace[iSlot], 0, "A0000"); 
            LoadClothes(GO_DataHairFront[iSlot], 2, "C0000"); 
            GO_DataHairBack[iSlot].SetActive(false);
            GO_DataFaceAdorment[iSlot].SetActive(false);
            GO_DataShirt[iSlot].SetActive(false);
            GO_DataPants[iSlot].SetActive(false);
            GO_DataOnepiece[iSlot].SetActive(false);
            GO_DataPose[iSlot].SetActive(false);
            GO_DataSocks[iSlot].SetActive(false);
            GO_DataShoes[iSlot].SetActive(false);
            GO_DataAccGlass[iSlot].SetActive(false);
            GO_DataAccHairband[iSlot].SetActive(false);
            GO_DataAccNecklace[iSlot].SetActive(false);
            GO_DataAccEarring[iSlot].SetActive(false);
            GO_DataAccBag[iSlot].SetActive(false);                     
            return;
        }

        // loadData
        BinaryFormatter         bFormatter = new BinaryFormatter();
        MemoryStream            mStream = new MemoryStream(System.Convert.FromBase64String(sSaveData[iData]));

        bFormatter.Binder = new SaveDataBinder();

        SD_Data = (SaveData)bFormatter.Deserialize(mStream);

        LoadClothes(GO_DataFace[iSlot], 0, SD_Data.sFace);
        
        if(SD_Data.sFaceAdorment != "none")
        {
            LoadClothes(GO_DataFaceAdorment[iSlot], 1, SD_Data.sFaceAdorment);
        }
        else
        {
            GO_DataFaceAdorment[iSlot].SetActive(false);
        }

        LoadClothes(GO_DataHairFront[iSlot], 2, SD_Data.sHairFront);

        if(SD_Data.sHairBack != "none")
        {
            LoadClothes(GO_DataHairBack[iSlot], 3, SD_Data.sHairBack);
        }
        else
        {
            GO_DataHairBack[iSlot].SetActive(false);
        }

        if(SD_Data.sOnepiece != "none")
        {
            LoadClothes(GO_DataOnepiece[iSlot], 4, SD_Data.sOnepiece);
        }
        else
        {
            GO_DataOnepiece[iSlot].SetActive(false);
        }

        if(SD_Data.sShirt != "none")
        {
            LoadClothes(GO_DataShirt[iSlot], 5, SD_Data.sShirt);
        }
        else
        {
            GO_DataShirt[iSlot].SetActive(false);
        }

        if(SD_Data.sPants != "none")
        {
            // Same split as OnClickLoad: pants codes starting with "G" use category 6, and all
            // others use category 7.
            if(SD_Data.sPants.Substring(0, 1) == "G")
            {
                LoadClothes(GO_DataPants[iSlot], 6, SD_Data.sPants);
            }
            else
            {
                LoadClothes(GO_DataPants[iSlot], 7, SD_Data.sPants);
            }
        }
        else
        {
            GO_DataPants[iSlot].SetActive(false);
        }

        if(SD_Data.sPose != "none")
        {
            LoadClothes(GO_DataPose[iSlot], 8, SD_Data.sPose);       
        }
        else
        {
            GO_DataPose[iSlot].SetActive(false);
        }

        if(SD_Data.sSocks != "none")
        {
            LoadClothes(GO_DataSocks[iSlot], 9, SD_Data.sSocks);
        }
        else
        {
            GO_DataSocks[iSlot].SetActive(false);
        }

        if(SD_Data.sShoes != "none")
        {
            LoadClothes(GO_DataShoes[iSlot], 10, SD_Data.sShoes);
        }
        else
        {
            GO_DataShoes[iSlot].SetActive(false);
        }
        
        if(SD_Data.sAccGlass != "none")
        {
            LoadClothes(GO_DataAccGlass[iSlot], 11, SD_Data.sAccGlass);           
        }
        else
        {
            GO_DataAccGlass[iSlot].SetActive(false);
        }

        if(SD_Data.sAccHairband != "none")
        {
            LoadClothes(GO_DataAccHairband[iSlot], 12, SD_Data.sAccHairband);         
        }
        else
        {
            GO_DataAccHairband[iSlot].SetActive(false);
        }

        if(SD_Data.sAccNecklace != "none")
        {
            LoadClothes(GO_DataAccNecklace[iSlot], 13, SD_Data.sAccNecklace);         
        }
        else
        {
            GO_DataAccNecklace[iSlot].SetActive(false);
        }

        if(SD_Data.sAccEarring != "none")
        {
            LoadClothes(GO_DataAccEarring[iSlot], 14, SD_Data.sAccEarring);        
        }
        else
        {
            GO_DataAccEarring[iSlot].SetActive(false);
        }

        if(SD_Data.sAccBag != "none")
        {
            LoadClothes(GO_DataAccBag[iSlot], 15, SD_Data.sAccBag);    
        }
        else
        {
            GO_DataAccBag[iSlot].SetActive(false);
        }
    }

    /// <summary>
    /// Sets one preview image from its catalogue entry. Size and position come from the entry. The
    /// sprite comes from Resources under "Images/" or, for animated codes, "ImagesAni/", followed
    /// by the letter 'A' plus the category. For example, category 2 with "C0000" loads
    /// "Images/C/C0000".
    /// </summary>
    private void LoadClothes(GameObject GO_Clothes, int iCategory, string sCode)
	{
		int iClothes = 0;
		string sPath = string.Empty;

		// Uses the same code length rule as LoadData, so previews and the main figure resolve a
		// code to the same entry.
		if (iCategory == 1 || iCategory == 5 || iCategory == 13)
		{
			if (sCode.Length == 7)
			{
				sCode = sCode.Substring(0, 6);
			}
		}
		else
		{
			if (sCode.Length == 6)
			{
				sCode = sCode.Substring(0, 5);
			}
		}

		for (int i = 0; i < GC_Controller.PD_Data[iCategory].Llist.Count; ++i)
		{
			if (sCode == GC_Controller.PD_Data[iCategory].Llist[i].sCode)
			{
				iClothes = i;
				break;
			}
		}

		// If no code matched, entry 0 supplies size and position while the sprite is still loaded
		// by sCode.
		V_ClothesSize.x        = GC_Controller.PD_Data[iCategory].Llist[iClothes].iWidth;
		V_ClothesSize.y        = GC_Controller.PD_Data[iCategory].Llist[iClothes].iHeight;
		V_ClothesPosition.x    = GC_Controller.PD_Data[iCategory].Llist[iClothes].iXPosition;
		V_ClothesPosition.y    = GC_Controller.PD_Data[iCategory].Llist[iClothes].iYPosition;

		GO_Clothes.GetComponent<RectTransform>().sizeDelta = V_ClothesSize;
		GO_Clothes.transform.localPosition                 = V_ClothesPosition;

		// Index 4 is the same animated flag SaveData uses when it chooses between sprite and
		// controller names.
		if (sCode.Substring(4, 1) == "0")
		{
			sPath = "Images/" + (char)('A' + iCategory) + "/";
		}
		else
		{
			sPath = "ImagesAni/" + (char)('A' + iCategory) + "/";
		}

		GO_Clothes.GetComponent<Image>().sprite = Resources.Load<Sprite>(sPath + sCode);
        GO_Clothes.SetActive(true);

		// Face adornment, shirt and necklace
		// The draw order applies to the slot whose preview GO_Clothes belongs to.
		int iSlot = System.Array.IndexOf(iCategory == 1 ? GO_DataFaceAdorment : iCategory == 5 ? GO_DataShirt : GO_DataAccNecklace, GO_Clothes);

		// A 'D' at index 5 places the part directly after one anchor, and any other character
		// places it directly before another. In Unity UI a later sibling draws on top, so this
		// sets which parts it covers. The anchor pairs are body and socks for face adornment,
		// shoes and onepiece for shirts, and onepiece and front hair for necklaces.
		if (iCategory == 1)
		{
			if (sCode.Substring(5, 1) == "D")
			{
				GO_DataFaceAdorment[iSlot].transform.SetSiblingIndex(GO_DataBody[iSlot].transform.GetSiblingIndex() + 1);
			}
			else
			{
				GO_DataFaceAdorment[iSlot].transform.SetSiblingIndex(GO_DataSocks[iSlot].transform.GetSiblingIndex() - 1);
			}
		}

		if (iCategory == 5)
		{
			if (sCode.Substring(5, 1) == "D")
			{
				GO_DataShirt[iSlot].transform.SetSiblingIndex(GO_DataShoes[iSlot].transform.GetSiblingIndex() + 1);
			}
			else
			{
				GO_DataShirt[iSlot].transform.SetSiblingIndex(GO_DataOnepiece[iSlot].transform.GetSiblingIndex() - 1);
			}
		}

		if (iCategory == 13)
		{
			if (sCode.Substring(5, 1) == "D")
			{
				GO_DataAccNecklace[iSlot].transform.SetSiblingIndex(GO_DataOnepiece[iSlot].transform.GetSiblingIndex() + 1);
			}
			else
			{
				GO_DataAccNecklace[iSlot].transform.SetSiblingIndex(GO_DataHairFront[iSlot].transform.GetSiblingIndex() - 1);
			}
		}
	}

    // Restricts deserialized save data to the save type, the game's own types and plain values
    private sealed class SaveDataBinder : SerializationBinder
    {
        /// <summary>
        /// Called for each type named in the stream. SaveData is matched by full name whatever
        /// assembly name is recorded. Any other type must resolve, and it or its array element must
        /// be primitive, string, an enum, or from the SaveData or ObscuredPrefs assembly; otherwise
        /// the exception ends Deserialize.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(SaveData).FullName)
            {
                return typeof(SaveData);
            }

            // With throwOnError set to false, an unknown name yields null instead of an exception,
            // and the code below turns it into a SerializationException.
            System.Type tType = System.Type.GetType(typeName + ", " + assemblyName, false);

            if (tType != null)
            {
                // For an array such as int[] or string[], the check applies to the element type.
                System.Type tElement = tType.IsArray ? tType.GetElementType() : tType;

                if (tElement.IsPrimitive || tElement == typeof(string) || tElement.IsEnum
                    || tElement.Assembly == typeof(SaveData).Assembly
                    || tElement.Assembly == typeof(ObscuredPrefs).Assembly)
                {
                    return tType;
                }
            }

            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }
}
