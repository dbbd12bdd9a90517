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
			Color temp = LoadingLayer.color;
			temp.a -=alphaDecreaseAmount;
			LoadingLayer.color = temp;
			yield return new WaitForSeconds(0.05f);
		}
	}

}
