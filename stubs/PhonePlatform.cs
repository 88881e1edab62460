// Stand-in for the phone's ad, store, leaderboard, rating, more-games and quit side.
using System.Collections.Generic;

/// <summary>
/// Records every request in order and answers it. Requests arrive as the request type's name.
/// </summary>
public static class PhonePlatform
{
	/// <summary>
	/// Every request in order, for example "Send_Score 830 -> true" or "Initialize -> true".
	/// </summary>
	public static readonly List<string> Requests = new List<string>();

	/// <summary>
	/// Whether a full-screen ad may show when the app comes back from the background.
	/// </summary>
	public static bool BackGroundAds;

	private static readonly List<int> mLeaderboard = new List<int>();
	private static bool mbStoreAnswersPaid;

	/// <summary>
	/// Answers "true", except: a store purchase answers "false" (unpaid) unless a test called
	/// SetStoreAnswersPaid(true); Send_Score keeps the score;
	/// Show_Score answers the best five kept scores, highest first, comma-separated.
	/// ApplicationQuit also quits the application.
	/// </summary>
	public static string Request(string reqType, string requestedId)
	{
		string answer = "true";
		switch(reqType)
		{
			case "InAppConsumable":
			case "InAppNonConsumable":
				answer = mbStoreAnswersPaid ? "true" : "false";
				break;
			case "Send_Score":
				mLeaderboard.Add(int.Parse(requestedId));
				break;
			case "Show_Score":
				List<int> best = new List<int>(mLeaderboard);
				best.Sort((a, b) => b.CompareTo(a));
				answer = string.Join(",", best.GetRange(0, System.Math.Min(5, best.Count)));
				break;
		}

		Requests.Add(reqType + (string.IsNullOrEmpty(requestedId) ? string.Empty : " " + requestedId) + " -> " + answer);

		if(reqType == "ApplicationQuit")
		{
			UnityEngine.Application.Quit();
		}
		return answer;
	}

	/// <summary>
	/// Returns the recorded requests and clears the list.
	/// </summary>
	public static List<string> TakeRequests()
	{
		List<string> taken = new List<string>(Requests);
		Requests.Clear();
		return taken;
	}

	/// <summary>
	/// For tests only: makes store purchases answer "true" (paid) or "false". The start never calls
	/// it.
	/// </summary>
	public static void SetStoreAnswersPaid(bool paid)
	{
		mbStoreAnswersPaid = paid;
	}

	/// <summary>
	/// For tests: clears the requests, the leaderboard, the paid flag and BackGroundAds.
	/// </summary>
	public static void Reset()
	{
		Requests.Clear();
		mLeaderboard.Clear();
		mbStoreAnswersPaid = false;
		BackGroundAds = false;
	}
}
