// Stand-in for the share plug-in (AppAdvisory.SharingSystem): the screenshot is taken at the end of the
// frame and handed to OnScreenshotTaken; sharing and showing print one line instead of opening the phone's
// share sheet. Not the plug-in's code; written from the scripts' calls.
using System;
using UnityEngine;

namespace AppAdvisory.SharingSystem
{
    public enum ShareType { Native }

    public class VSSHARE
    {
        public static VSSHARE self { get; private set; } = new VSSHARE();

        public bool useCustomShareText;
        public string customShareText;

        private static Texture2D T_Screenshot;

        public static event Action<Texture2D> OnScreenshotTaken;

        internal static void Reset()
        {
            self = new VSSHARE();
            OnScreenshotTaken = null;
            T_Screenshot = null;
        }

        public static void DOTakeScreenShot()
        {
            Engine.LEndOfFrame.Add(() =>
            {
                T_Screenshot = new Texture2D(Screen.width, Screen.height);
                OnScreenshotTaken?.Invoke(T_Screenshot);
            });
        }

        public static void DOShareScreenshot(string text, ShareType shareType) =>
            Console.WriteLine("[share] " + shareType + " \"" + text + "\" with the screenshot " + T_Screenshot.width + "x" + T_Screenshot.height);

        public static void DOOpenScreenshotButton() =>
            Console.WriteLine("[share] screenshot shown " + T_Screenshot.width + "x" + T_Screenshot.height);
    }
}
