/// <summary>
/// 언어 설정값입니다. Stored in prefs as an int and used as the settings drop-down index.
/// </summary>
public enum Language
{
    Other = 0,
    Japan = 1,
    Korea = 2
}

/// <summary>
/// 언어 비교용 상수입니다. Compared with the ObscuredInt language, so these are int constants.
/// </summary>
public static class eLanguageType
{
    public const int JAPANESE = (int)Language.Japan;
    public const int KOREAN = (int)Language.Korea;
}

public static class CONST
{
    public static class LANGUAGE_TYPE
    {
        public const int JPN = (int)Language.Japan;
        public const int KOR = (int)Language.Korea;
    }
}

/// <summary>
/// 빌드할 마켓입니다. Compared with the ObscuredInt market in declaration order.
/// </summary>
public static class eMarket
{
    public const int GOOGLE = 0;
    public const int ONESTORE = 1;
    public const int APPLE = 2;
}

/// <summary>
/// 현재 진행중인 게임(저장 슬롯)입니다.
/// </summary>
public enum GameType
{
    None = 0
}

/// <summary>
/// 쿠폰 입력 실패 사유입니다.
/// </summary>
public enum CouponInput
{
    INPUT = 0,
    INTERNET = 1
}

/// <summary>
/// 쿠폰으로 받는 상품입니다.
/// </summary>
public enum CouponItem
{
    MEAT,
    SALMON,
    SHRIMP,
    LARD,
    EXTENDED,
    EXTENDED_Next,
    HOTPOT_INGREDIENT
}
