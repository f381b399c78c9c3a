using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 파스텔 데이터를 구현합니다.
/// </summary>
public class PastelData : ScriptableObject
{
	/// <summary>
	/// 컨텐츠 클래스입니다.
	/// </summary>
	[System.Serializable]
	public class Contents
	{
		/// <summary>
		/// 인덱스 데이터를 가지는 변수입니다.
		/// </summary>
		public int				iNumber;
		
		/// <summary>
		/// 코드 네임 스트링 레퍼런스입니다.
		/// </summary>
		public string			sCode;
		
		/// <summary>
		/// 애셋 사이즈 가로 데이터를 가지는 변수입니다.
		/// </summary>
		public int				iWidth;

		/// <summary>
		/// 애셋 사이즈 세로 데이터를 가지는 변수입니다.
		/// </summary>
		public int				iHeight;

		/// <summary>
		/// 어태치 콜라이더 사이즈 가로 데이터를 가지는 변수입니다.
		/// </summary>
		public int				iWidthCollider;

		/// <summary>
		/// 어태치 콜라이더 사이즈 세로 데이터를 가지는 변수입니다.
		/// </summary>
		public int				iHeightCollider;

		/// <summary>
		/// 버튼 사이즈 가로 데이터를 가지는 변수입니다.
		/// </summary>
		public int				iOffsetX;

		/// <summary>
		/// 버튼 사이즈 세로 데이터를 가지는 변수입니다.
		/// </summary>
		public int				iOffsetY;

		/// <summary>
		/// 어태치 포지션 가로 데이터를 가지는 변수입니다.
		/// </summary>
		public int				iXPosition;

		/// <summary>
		/// 어태치 포지션 세로 데이터를 가지는 변수입니다.
		/// </summary>
		public int				iYPosition;
	}

	/// <summary>
	/// 컨텐츠 레퍼런스 리스트 레퍼런스입니다.
	/// </summary>
	public List<Contents>		Llist = new List<Contents>();
}
