/*
 * A coupon server reply, read by JsonUtility from JSON into its public fields: result, then either
 * the items' codes or an error code.
 */
using UnityEngine;

/// <summary>
/// 쿠폰 서버의 응답입니다: {"result":true,"items":[{"item_code":"..."}]} or {"result":false,"error_code":N}.
/// </summary>
[System.Serializable]
public class CouponData
{
    [System.Serializable]
    public class Item
    {
        public string item_code;
    }

    public bool result;
    public Item[] items;
    public int error_code;

    public static CouponData valueOf(string sJson)
    {
        return JsonUtility.FromJson<CouponData>(sJson);
    }
}
