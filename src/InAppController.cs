using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 인앱 상품 보유 여부를 기록합니다.
/// </summary>
public class InAppController : MonoBehaviour
{
    /// <summary>
    /// Records the content named by the two numbers as owned, under "InApp<iParam1>_<iParam2>", saved at once.
    /// </summary>
    public void SetInApp(int iParam1, int iParam2)
    {
        ObscuredPrefs.SetBool("InApp" + iParam1 + "_" + iParam2, true);
        ObscuredPrefs.Save();
    }
}
