// Stand-in for the phone channel's SDK (MiliPay, CallAndroidUtil): ads, more-games and privacy pages and the
// exit dialog live on the phone; here each call prints one line, and the exit quits the game.
// Not the SDK's code; written from the scripts' calls.
using System;
using UnityEngine;

public class MiliPay
{
    public static MiliPay Instance { get; } = new MiliPay();

    public void u3dToJava_msg(string sMsg, string sParam1, string sParam2) => Console.WriteLine("[pay] msg " + sMsg);

    public void u3dToJava_exit()
    {
        Console.WriteLine("[pay] exit");
        Application.Quit();
    }
}

public class CallAndroidUtil
{
    public static CallAndroidUtil GetInstance { get; } = new CallAndroidUtil();

    public void CallAndroid(string sMethod) => Console.WriteLine("[android] " + sMethod);
}
