/*
 * Runs a six-page tutorial popup. Each page method loads a sprite from Resources, sets the "n / 6"
 * label, and fills the title and two body texts in Korean, Japanese or, for any other language,
 * Chinese, based on the language the Singleton reports. A page counter starting at 1 is moved by
 * the Next and Prev handlers, which stop at 1 and 6. The counter is redrawn when the component is
 * enabled again. Closing scales and fades the window out, then a callback restores Time.timeScale,
 * clears the Singleton's popup flag and hides the window.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class TutorialController : MonoBehaviour {
	/// <summary>
	/// Set in Start and read by Update and every page method, so none of them can run before Start
	/// without a null reference.
	/// </summary>
	private Singleton S_Singleton;
	public SoundsController SC_Sounds;


	public GameObject GO_Panel;
	public GameObject GO_Window;
	public Image Img_Capture;
	public GameObject GO_2;
	public Text Txt_Title;
	public Text Txt_Page;
	public Text Txt_Tutorial1;
	public Text Txt_Tutorial2;

	/// <summary>
	/// Current page, always between 1 and 6; it is kept across disable and enable, so the popup
	/// reopens on the last page shown.
	/// </summary>
	int iPage = 1;
	/// <summary>
	/// True until Start runs. The first OnEnable fires before Start, while S_Singleton is still
	/// unset, so the page redraw is skipped then and Start draws page 1 instead.
	/// </summary>
	bool bFirst = true;

	// Use this for initialization
	void Start () {
		S_Singleton = Singleton.instance;
		bFirst = false;

		Page1();
	}
		
	void OnDestroy() {
		S_Singleton = null;
		SC_Sounds = null;

		GO_Panel = null;
		GO_Window = null;
		Img_Capture = null;
		GO_2 = null;
		Txt_Title = null;
		Txt_Page = null;
		Txt_Tutorial1 = null;
		Txt_Tutorial2 = null;
	}

	// Update is called once per frame
	void Update () {
		// Escape closes the popup only while the Singleton reports it as shown; after
		// CallbackShowOff clears that flag, Escape is ignored.
		if(S_Singleton.GetShowTutorialPopup() && Input.GetKeyDown(KeyCode.Escape)) {
			OnClickClose();
		}
	}

	void OnEnable() {
		// On later enables, the current page is redrawn, which re-reads the language, so the texts
		// follow the current setting.
		if(!bFirst) {
			switch(iPage) {
			case 1:
				Page1 ();
				break;
			case 2:
				Page2 ();
				break;
			case 3:
				Page3 ();
				break;
			case 4:
				Page4 ();
				break;
			case 5:
				Page5 ();
				break;
			case 6:
				Page6 ();
				break;
			}
		}
		// The panel's active state follows this component: shown on enable, hidden on disable.
		GO_Panel.SetActive (true);
	}

	void OnDisable() {
		GO_Panel.SetActive (false);
	}

	/***************************************************
	 * Click Func
	****************************************************/
	public void OnClickClose() {
		SC_Sounds.PlayClick ();

		// SetUpdate(true) runs both tweens on unscaled time, so they still play when
		// Time.timeScale is 0, which CallbackShowOff later resets to 1.
		GO_Window.transform.DOScale (Vector3.zero, 0.4f).SetEase (Ease.InBack).SetUpdate(true);
		// Both tweens last 0.4 s, so the window finishes shrinking as the fade's OnComplete calls
		// CallbackShowOff.
		GO_Window.GetComponent<Image>().DOFade (0f, 0.4f).SetEase (Ease.Linear).OnComplete (CallbackShowOff).SetUpdate(true);

		Debug.Log ("123123123");
	}

	public void OnClickNext() {
		SC_Sounds.PlayClick ();

		// Already on the last page: the click sound plays but nothing else changes, so iPage stays
		// at 6.
		if(iPage == 6)
			return;
		
		iPage++;
		// After the increment iPage is between 2 and 6, so page 1 needs no case here.
		switch (iPage) {
		case 2:
			Page2 ();
			break;
		case 3:
			Page3 ();
			break;
		case 4:
			Page4 ();
			break;
		case 5:
			Page5 ();
			break;
		case 6:
			Page6 ();
			break;
		}

		Debug.Log ("123123123");
	}

	public void OnClickPrev() {
		SC_Sounds.PlayClick ();

		if(iPage == 1)
			return;
		
		iPage--;
		// After the decrement iPage is between 1 and 5, so page 6 needs no case here.
		switch (iPage) {
		case 1:
			Page1 ();
			break;
		case 2:
			Page2 ();
			break;
		case 3:
			Page3 ();
			break;
		case 4:
			Page4 ();
			break;
		case 5:
			Page5 ();
			break;
		}	

		Debug.Log ("123123123");
	}

	/***************************************************
	 * Func
	****************************************************/
	public void CallbackShowOff() {
		// Time scale goes back to normal before the popup flag is cleared and the window hidden.
		Time.timeScale = 1;
		S_Singleton.SetShowTutorialPopup (false);

		GO_Window.SetActive (false);
	}

	private void Page1() {
		Img_Capture.sprite = Resources.Load <Sprite> ("Tutorial/T1");
		// GO_2 is shown on pages 1 and 3 and hidden on page 2. Pages 4 to 6 leave it as it was, so
		// reaching page 4 from page 3 keeps it shown.
		GO_2.SetActive (true);
		Txt_Page.text = "1 / 6";

		// GetLanguage is compared against KOR and then JPN; any other value falls through to the
		// Chinese texts.
		if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.KOR) {
			Txt_Title.text = "[ 카테고리와 아이템 ]";
			Txt_Tutorial1.text = "좌, 우로 스크롤하여 더 많은 카테고리들을 볼 수 있습니다.";
			Txt_Tutorial2.text = "위, 아래로 스크롤하여 더 많은 아이템들을 볼 수 있습니다.";
		} else if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.JPN) {
			Txt_Title.text = "[ カテゴリとアイテム ]";
			Txt_Tutorial1.text = "左、右にスクロールしてもっと多くのカテゴリが見られます。";
			Txt_Tutorial2.text = "上、下にスクロールしてもっと多くのアイテムが見られます。";
		} else {
			Txt_Title.text = "[ 各个类型和物品 ]";
			Txt_Tutorial1.text = "您可以左右滚动查看更多类别.";
			Txt_Tutorial2.text = "您可以上下滚动查看更多这个分类的物品.";
		}
	}

	private void Page2() {
		Img_Capture.sprite = Resources.Load <Sprite> ("Tutorial/T2");
		GO_2.SetActive (false);
		Txt_Page.text = "2 / 6";

		if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.KOR) {
			Txt_Title.text = "[ 애니메이션 이미지 ]";
			Txt_Tutorial1.text = "왼쪽 상단에 삼각형으로 색칠된 버튼의 아이템은 애니메이션이 들어가 있습니다.";
			Txt_Tutorial2.text = "해당 버튼 클릭하여 아이템 추가 시 애니메이션을 볼 수 있습니다.";
		} else if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.JPN) {
			Txt_Title.text = "[ アニメーション ]";
			Txt_Tutorial1.text = "左上に三角に塗られたボタンはアニメーション付きアイテムです。";
			Txt_Tutorial2.text = "当ボタンをタッチしてアイテムを追加するとアニメーションが見られます。";
		} else {
			Txt_Title.text = "[ 动画图片 ]";
			Txt_Tutorial1.text = "左上角的三角形按钮表示这是一个动图.";
			Txt_Tutorial2.text = "如果你点击这个图片，就会在你当前人物上添加或替换这个物品.";
		}

	}

	private void Page3() {
		Img_Capture.sprite = Resources.Load <Sprite> ("Tutorial/T3");
		GO_2.SetActive (true);
		Txt_Page.text = "3 / 6";

		if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.KOR) {
			Txt_Title.text = "[ 드래그 & 드롭 ]";
			Txt_Tutorial1.text = "의류, 아이템 등을 드래그 & 드롭으로 마음대로 꾸밀 수 있습니다.";
			Txt_Tutorial2.text = "단, 다음 카테고리들은 드래그 & 드롭을 지원하지 않습니다.\n\n※ 표정, 얼굴 꾸미기, 앞머리, 뒷머리, 목걸이, 귀걸이";
		} else if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.JPN) {
			Txt_Title.text = "[ ドラッグ＆ドロップ ]";
			Txt_Tutorial1.text = "服、アイテムなどをドラッグ＆ドロップで自由に飾れます。";
			Txt_Tutorial2.text = "但し、次のアイテムはドラッグ＆ドロップ出来ません。\n\n＊表情、顔飾り、前髪、後ろ髪、ネックレス、イヤーリング";
		} else {
			Txt_Title.text = "[ 拖 & 拽 ]";
			Txt_Tutorial1.text = "你可以自由地用拖放来装饰衣服和物品.";
			Txt_Tutorial2.text = "但是，拖放不支持以下类别。表情，脸部装饰，刘海，后头发，项链，耳环";
		}
	}

	private void Page4() {
		Img_Capture.sprite = Resources.Load <Sprite> ("Tutorial/T4");
		Txt_Page.text = "4 / 6";

		if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.KOR) {
			Txt_Title.text = "[ 삭제 ]";
			Txt_Tutorial1.text = "지우고 싶은 의류와 아이템을 드래그 하여 휴지통 영역으로 이동 후 드롭하면 삭제됩니다.";
			Txt_Tutorial2.text = "드래그 & 드롭이 지원되지 않는 항목들이나 같은 카테고리의 여러 아이템을 한 번에 삭제하려면,\n\n1) 삭제하려는 카테고리 버튼 클릭\n2) 오른쪽 하단 쓰레기통 버튼을 클릭하세요.";
		
		} else if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.JPN) {
			Txt_Title.text = "[ 削除 ]";
			Txt_Tutorial1.text = "消したい服やアイテムをドラッグしてゴミ箱領域に移動後、ドロップすると削除されます。";
			Txt_Tutorial2.text = "ドラッグ＆ドロップが出来ないアイテムや同じカテゴリのアイテムを一括削除するには、\n\n１）削除しようとするカテゴリを選択\n２）右下のゴミ箱ボタンをタッチ";
		} else {
			Txt_Title.text = "[ 删除 ]";
			Txt_Tutorial1.text = "将要删除的衣服和物品拖到回收站区域.";

			// The Chinese body here is built in two steps: the first assignment replaces the old
			// text and the += appends the numbered steps.
			Txt_Tutorial2.text = "如果你要删除一些无法拖动的物品,\n";
			Txt_Tutorial2.text += "1) 单击要删除的物品\n2) 点击右下角的回收站按钮.";
		}
	}

	private void Page5() {
		Img_Capture.sprite = Resources.Load <Sprite> ("Tutorial/T5");
		Txt_Page.text = "5 / 6";

		if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.KOR) {
			Txt_Title.text = "[ 아이템 여러 개 배치하기 ]";
			Txt_Tutorial1.text = "기타 아이템, 말풍선, 글자 아이템들은 여러 개 상품을 배치할 수 있습니다.";
			Txt_Tutorial2.text = "원하는 갯수만큼 아이템 버튼을 누르면 특정 위치에 생성됩니다.\n이 후, 드래그 & 드롭으로 배치하세요.";
		} else if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.JPN) {
			Txt_Title.text = "[ アイテムの重複配置 ]";
			Txt_Tutorial1.text = "その他のアイテム、吹き出し、文字はアイテムの重複配置ができます。";
			Txt_Tutorial2.text = "欲しい数だけアイテムボタンをタッチすると特定位置にセットされます。\nその後、ドラッグ＆ドロップで配置して下さい。";
		} else {
			Txt_Title.text = "[ 多个物品 ]";
			Txt_Tutorial1.text = "文字气泡和字母可以同时放置多个.";
			Txt_Tutorial2.text = "如场景里已经存在，则会在初始位置再次创建.\n然后拖放它们.";
		}
	}

	private void Page6() {
		// The last page; OnClickNext stops here, and only OnClickClose leaves it.
		Img_Capture.sprite = Resources.Load <Sprite> ("Tutorial/T6");
		Txt_Page.text = "6 / 6";

		if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.KOR) {
			Txt_Title.text = "[ 저장 / 불러오기 ]";
			Txt_Tutorial1.text = "저장 / 불러오기 화면에서는 드래그 & 드롭 기능을 지원하지 않습니다.";
			Txt_Tutorial2.text = "선택된 하단 슬롯에 저장하면 현재 코디된 내용을 볼 수 있습니다.\n\n단, 드래그 & 드롭으로 움직인 아이템들은 기본 위치로 변경되어져서 보여줍니다.";
		} else if(S_Singleton.GetLanguage() == CONST.LANGUAGE_TYPE.JPN) {
			Txt_Title.text = "[ セーブ／ロード ]";
			Txt_Tutorial1.text = "セーブ／ロード画面ではドラッグ＆ドロップ機能は使えません。";
			Txt_Tutorial2.text = "選択された下のスロットにセーブすると現在コーディネートされたものが見られます。\n\n但し、ドラッグ＆ドロップで動かしたアイテムは基本位置に変更されて見えます。";
		} else {
			Txt_Title.text = "[ 存储 / 加载 ]";
			Txt_Tutorial1.text = "在保存/加载模式下, 不支持拖放.";
			
			Txt_Tutorial2.text = "如果将当前数据保存到选定的槽中，该槽将显示当前装饰的内容.\n";
			Txt_Tutorial2.text += "但是，通过拖放移动的物品将被更改为默认位置.";
		}

	}
}
