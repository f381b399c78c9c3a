/*
 * Reacts to 2D colliders entering or leaving: entry pauses its DOTween animation, sets one Image
 * colour and calls DeleteIcon(true); exit sets another colour and calls DeleteIcon(false), leaving
 * the animation paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Trash : MonoBehaviour
{
    public GameController GC_Controller;

    private Color
        C_Area;

    private void OnDestroy()
    {
        GC_Controller = null;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        GetComponent<DOTweenAnimation>().DOPause();
        ColorUtility.TryParseHtmlString("#DC3232C8", out C_Area);
        GetComponent<Image>().color = C_Area;
        GC_Controller.DeleteIcon(true);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        ColorUtility.TryParseHtmlString("#781919C8", out C_Area);
        GetComponent<Image>().color = C_Area;
        GC_Controller.DeleteIcon(false);
    }
}
