/// <summary>
/// 옷장의 저장 데이터를 가지고 있는 클래스입니다.
/// </summary>
[System.Serializable]
public class SaveData
{
	/// <summary>
	/// Each slot keeps an item name string, paired with the matching X and Y ints further down.
	/// </summary>
	public string	sHairBack;

	public string	sFaceAdorment;
	public string	sFace;

	public string	sShirt;
	public string	sPants;
	public string	sOnepiece;

	public string	sPose;

	public string	sHairFront;

	public string	sSocks;
	public string	sShoes;

	public string	sAccGlass;
	public string	sAccHairband;
	public string	sAccNecklace;
	public string	sAccEarring;
	public string	sAccBag;

	public int		iBackgroundIndex;
	
	public int		iHairBackX;
	
	public int		iFaceAdormentX;
	public int		iFaceX;

	public int		iShirtX;
	public int		iPantsX;
	public int		iOnepieceX;

	public int		iPoseX;

	public int		iHairFrontX;

	public int		iSocksX;
	public int		iShoesX;

	public int		iAccGlassX;
	public int		iAccHairbandX;
	public int		iAccNecklaceX;
	public int		iAccEarringX;
	public int		iAccBagX;

	public int		iHairBackY;
	
	public int		iFaceAdormentY;
	public int		iFaceY;

	public int		iShirtY;
	public int		iPantsY;
	public int		iOnepieceY;

	public int		iPoseY;

	public int		iHairFrontY;

	public int		iSocksY;
	public int		iShoesY;

	public int		iAccGlassY;
	public int		iAccHairbandY;
	public int		iAccNecklaceY;
	public int		iAccEarringY;
	public int		iAccBagY;

	/// <summary>
	/// InitItems does not set these counts, so they must be written separately.
	/// </summary>
	public int		iCountEtc;
	public int		iCountSpeechBubble;
	public int		iCountFont;
	public int		iCountPet;

	/// <summary>
	/// These are parallel arrays: index i of sEtc, iEtcX and iEtcY together describe one item, and
	/// the same holds for speech bubbles and fonts.
	/// </summary>
	public string[]	sEtc;
	public string[]	sSpeechBubble;
	public string[]	sFont;

	public int[]	iEtcX;
	public int[]	iSpeechBubbleX;
	public int[]	iFontX;

	public int[]	iEtcY;
	public int[]	iSpeechBubbleY;
	public int[]	iFontY;

	/// <summary>
	/// 아이템 리스트를 초기화하는 함수입니다.
	/// </summary>
	public void InitItems(int iParam)
	{
		// Each call replaces all nine arrays with new ones of length iParam, which discards any
		// earlier items. New strings start as null and new ints as 0, and a negative iParam throws
		// OverflowException.
		sEtc		= new string[iParam];
		iEtcX		= new int[iParam];
		iEtcY		= new int[iParam];

		sSpeechBubble	= new string[iParam];
		iSpeechBubbleX	= new int[iParam];
		iSpeechBubbleY	= new int[iParam];

		sFont		= new string[iParam];
		iFontX		= new int[iParam];
		iFontY		= new int[iParam];
	}
}
