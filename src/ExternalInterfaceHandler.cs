using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
	Initialize,
	Show_Banner_Top_Ads,
	Show_Banner_Bottom_Ads,
	Show_FullScreen_Ads,
	MoreGames,
	DirectRateApplication,
	Show_Score,
	Send_Score,
	ApplicationQuit,
	InAppConsumable,
	InAppNonConsumable,
}

public enum eEXTERNAL_Build_Type
{
	Free,
	Premium,
	Custom,
	Full,
}

public enum eEXTERNAL_BackGround_FullAds
{
	Activate,
	Deactivate,
}

/// <summary>
/// Singleton that hands requests to the phone platform (ads, store, leaderboard, rating, more
/// games, quit). A request travels as its enum name.
/// </summary>
public sealed class ExternalInterfaceHandler
{
	/// <summary>
	/// Gets the platform's answer, for example "true" or "false" for a store purchase.
	/// </summary>
	public delegate void ReceivedCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus);

	private eEXTERNAL_Build_Type meBuildType = eEXTERNAL_Build_Type.Full;
	private eEXTERNAL_BackGround_FullAds meBackGroundAds;

	private static readonly ExternalInterfaceHandler mInstance = new ExternalInterfaceHandler();

	public static ExternalInterfaceHandler Instance
	{
		get
		{
			return mInstance;
		}
	}

	/// <summary>
	/// This build's type, Full. A Custom build hides Leaderboard and Rate.
	/// </summary>
	public eEXTERNAL_Build_Type BuildType
	{
		get
		{
			return meBuildType;
		}
		set
		{
			meBuildType = value;
		}
	}

	/// <summary>
	/// Whether a full-screen ad may show when the app comes back from the background. The value is
	/// handed on to the platform.
	/// </summary>
	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds
	{
		get
		{
			return meBackGroundAds;
		}
		set
		{
			meBackGroundAds = value;
			PhonePlatform.BackGroundAds = (value == eEXTERNAL_BackGround_FullAds.Activate);
		}
	}

	/// <summary>
	/// Hands the request to the platform and passes its answer to callBack at once, when there is
	/// one.
	/// </summary>
	public void SendRequest(eEXTERNAL_REQ_TYPE reqType, string requestedId, ReceivedCallBack callBack)
	{
		string receivedStatus = PhonePlatform.Request(reqType.ToString(), requestedId);
		if(callBack != null)
		{
			callBack(reqType, requestedId, receivedStatus);
		}
	}
}
