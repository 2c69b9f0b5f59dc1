// Stand-in for the iTween animation library: only ShakePosition and Hash, which the scripts use.
// The shake runs as a coroutine on an iTween component added to the target.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 start;
	float amountX;
	float amountY;
	float time;
	float elapsed;
	bool shaking;

	// Moves the target at random within args "x" and "y" around where it stands for args "time"
	// seconds, then puts it back.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
		{
			tween = target.AddComponent<iTween>();
		}
		// A shake started while one runs keeps the first one's resting place.
		if (!tween.shaking)
		{
			tween.start = target.transform.position;
		}
		tween.amountX = System.Convert.ToSingle(args["x"]);
		tween.amountY = System.Convert.ToSingle(args["y"]);
		tween.time = System.Convert.ToSingle(args["time"]);
		tween.elapsed = 0f;
		if (!tween.shaking)
		{
			tween.shaking = true;
			tween.StartCoroutine(tween.Shake());
		}
	}

	// Key, value pairs to a table.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	IEnumerator Shake()
	{
		while (elapsed < time)
		{
			transform.position = start + new Vector3(Random.Range(-amountX, amountX), Random.Range(-amountY, amountY), 0f);
			yield return null;
			elapsed += Time.deltaTime;
		}
		transform.position = start;
		shaking = false;
	}
}
