/*
 * On click, sets custom share text and requests a screenshot; when it arrives, the handler
 * unsubscribes and opens VSSHARE's screenshot button.
 */
using UnityEngine;
using AppAdvisory.SharingSystem;

public class TakeAndShowScreenshotFromScript : MonoBehaviour
{
    public void OnClicked()
    {
        VSSHARE.self.useCustomShareText = true;
        VSSHARE.self.customShareText = "YOUR TEXT HERE";
        VSSHARE.DOTakeScreenShot();
        // Unsubscribing first stops duplicate handlers on repeated clicks.
        VSSHARE.OnScreenshotTaken -= VSSHARE_OnScreenshotTaken;
        VSSHARE.OnScreenshotTaken += VSSHARE_OnScreenshotTaken;
    }

    void VSSHARE_OnScreenshotTaken(Texture2D tex)
    {
        VSSHARE.OnScreenshotTaken -= VSSHARE_OnScreenshotTaken;
        VSSHARE.DOOpenScreenshotButton();
    }
}
