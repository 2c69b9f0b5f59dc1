/*
 * Shakes a given object 0.3 units on x and y for 0.5 seconds via iTween.
 */
using UnityEngine;

public class ObjectShaker : MonoBehaviour {

	// ゲームオーバー演出　画像シェイク
	public void Shake(GameObject shakeObj)
	{
		iTween.ShakePosition(shakeObj, iTween.Hash("x",0.3f,"y",0.3f,"time",0.5f));
	}
}
