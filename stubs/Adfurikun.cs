// Stand-in for the Adfurikun ad SDK: banners, interstitials and reward movies that only print
// what they would show and call back: a reward movie at once, an interstitial on the next frame.
using System.Collections;
using UnityEngine;

public class AdfurikunUtility : MonoBehaviour
{
	public void showBannerAd(int index)
	{
		Debug.Log("[ad] banner " + index + " shown");
	}

	public void hideBannerAd(int index)
	{
		Debug.Log("[ad] banner " + index + " hidden");
	}

	// The interstitial closes on the next frame.
	public void showIntersAd(GameObject src, int index)
	{
		Debug.Log("[ad] interstitial " + index + " shown");
		StartCoroutine(Close(src, index));
	}

	// The player closes it on the next frame, after the button's handler has finished.
	IEnumerator Close(GameObject src, int index)
	{
		yield return null;
		src.SendMessage("AdfurikunIntersAdClose", index);
	}
}

// What the scripts read of both movie kinds: the status codes of their callbacks.
public class AdfurikunMovieUtility : MonoBehaviour
{
	public enum ADF_MovieStatus
	{
		NONE,
		PREPARE,
		PLAYING,
		START,
		FINISH,
		ERROR,
		CLOSE,
		INVALID_STATUS,
	}
}

public class AdfurikunMovieRewardUtility : AdfurikunMovieUtility
{
	// Static, as the scripts register on one instance and play on another.
	static GameObject srcObject;

	public void setMovieRewardSrcObject(GameObject src)
	{
		srcObject = src;
	}

	// Plays to the end: START then FINISH, or ERROR with no network.
	public void playMovieReward()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("[ad] reward movie failed: no network");
			Send(ADF_MovieStatus.ERROR, "network not reachable");
			return;
		}
		Debug.Log("[ad] reward movie played");
		Send(ADF_MovieStatus.START, "");
		Send(ADF_MovieStatus.FINISH, "");
	}

	static void Send(ADF_MovieStatus status, string message)
	{
		srcObject.SendMessage("MovieRewardCallback", new ArrayList { (int)status, "movie", message });
	}
}

public class AdfurikunMovieInterstitialUtility : AdfurikunMovieUtility
{
	// Nothing plays these movies, so the object is not kept.
	public void setMovieInterstitialSrcObject(GameObject src)
	{
	}
}
