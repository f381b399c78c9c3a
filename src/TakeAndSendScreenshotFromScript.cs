/*
 * On click, sets custom share text and requests a screenshot, then shares it natively when the
 * screenshot event fires.
 */
using UnityEngine;
using AppAdvisory.SharingSystem;

public class TakeAndSendScreenshotFromScript : MonoBehaviour
{
    public void OnClicked()
    {
        VSSHARE.self.useCustomShareText = true;
        VSSHARE.self.customShareText = "YOUR TEXT HERE";
        VSSHARE.DOTakeScreenShot();
        // Removing before adding keeps repeated clicks from stacking handlers; the handler also
        // unsubscribes itself.
        VSSHARE.OnScreenshotTaken -= VSSHARE_OnScreenshotTaken;
        VSSHARE.OnScreenshotTaken += VSSHARE_OnScreenshotTaken;

    }

    void VSSHARE_OnScreenshotTaken(Texture2D tex)
    {
        VSSHARE.OnScreenshotTaken -= VSSHARE_OnScreenshotTaken;
        VSSHARE.DOShareScreenshot(VSSHARE.self.customShareText, ShareType.Native);
    }
}
