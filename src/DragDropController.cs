/*
 * Lets the pointer drag a 2D object around the world. A press raycasts at the pointer and hands
 * the last object hit to the game controller, unless the controller reports a save or load. Each
 * drag moves that object by the pointer's world-space change, and a release hands it back. The
 * grabbed object is shared across these handlers, so OnDragBegin must run before OnDrag to set the
 * starting position.
 */
using UnityEngine;

// UnityEvnet型との紐づけ用のMonoBehaviourクラス.
public class DragDropController : MonoBehaviour
{
	public GameController GC_Controller;



	Vector2 prevDragPos;
	GameObject icon;
	Vector3 resPos;
	RaycastHit2D[] R_Hit;

	//-----------------------------------------.
	// 終了時 :コントローラーの参照解除.
	private void OnDestroy()
	{
		GC_Controller = null;
	}
	//-----------------------------------------.
	// 押下時 :オブジェクトの取得.
	public void OnPointerDown()
	{
		//セーブロード中はタップしない
		if (GC_Controller.GetSaveLoad())
		{
			return;
		}
		//マウスポインタをスクリーン座標からワールド座標へ
		resPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		//ポインタ位置でレイキャストし、ヒットしたものを調べる
		R_Hit = Physics2D.RaycastAll(resPos, Vector2.zero);
		//何かがヒットしたら
		if (R_Hit.Length > 0)
		{
			//最後にヒットしたものの名前でオブジェクトを取得
			icon = GameObject.Find(R_Hit[R_Hit.Length - 1].collider.name);
			if (null != icon)
			{
				GC_Controller.DragBegin(icon);
			}
			return;
		}
	}
	// 離した時 :アイコンが存在する場合はドロップ.
	public void OnPointerUp()
	{
		if (null != icon)
		{
			GC_Controller.DragEnd(icon);
		}
		// Cleared on every release so later drags do nothing until the next press grabs an object.
		icon = null;
	}
	// DragBegin :ドラッグ開始時.
	public void OnDragBegin()
	{
		// マウスの位置を保存しておく.
		prevDragPos = getScreenPosition();
	}
	// Drag :ドラッグ中.
	public void OnDrag()
	{
		//アイコンを掴んでいなければリターン
		if (null == icon)
		{
			return;
		}
		// 現在のマウス位置を取得.
		Vector3 dragPos = getScreenPosition();
		// 一つ前のマウス位置からの差分.
		float dx = dragPos.x - prevDragPos.x;
		float dy = dragPos.y - prevDragPos.y;
		// アイコンオブジェクトのトランスフォーム位置の更新.
		resPos = icon.transform.position;
		// For example, a pointer move from (1,2) to (1.5,2) shifts the object 0.5 right, and z
		// stays unchanged.
		resPos.x += dx;
		resPos.y += dy;
		icon.transform.position = resPos;
		// マウス位置の保存.
		prevDragPos = dragPos;

	}
	// マウス位置をワールド座標系に変換して返す.
	static Vector3 getScreenPosition()
	{
		return Camera.main.ScreenToWorldPoint(Input.mousePosition);

	}

}
