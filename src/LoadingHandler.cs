/*
 * Fades a loading image out at start, lowering its alpha by alphaDecreaseAmount every 0.05 s until
 * it reaches zero or below.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingHandler : MonoBehaviour {
	public Image LoadingLayer;
	public float alphaDecreaseAmount;
	// Use this for initialization
	void Start () {
		StartCoroutine(LoadIt());
	}
	IEnumerator LoadIt () {
		while(LoadingLayer.color.a>0){
			Color color = LoadingLayer.color;
			color.a -=alphaDecreaseAmount;
			LoadingLayer.color = color;
			yield return new WaitForSeconds(0.05f);
		}
	}

}
