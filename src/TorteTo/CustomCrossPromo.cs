/*
 * Rotates cross-promotion icons on this object's UI Image. On enable it downloads a
 * newline-separated package list, then fetches one icon per package and builds a sprite from each.
 * Every three seconds it shows the next sprite. The package list, the sprites and the finished
 * flag are static, so a later enable that finds finished sprites skips the downloads and only
 * restarts the rotation. A click opens the store page for the shown package and reports a click.
 * The first showing of each package per enable reports an impression.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace TorteTo
{
	public class CustomCrossPromo : MonoBehaviour
	{
		static string platform;
		string url;
	
		/// <summary>
		/// Static lists outlive this instance, so a later enable reuses downloaded icons instead of
		/// fetching them again, once every icon request has finished.
		/// </summary>
		static List<string> packages = null;
		static List<CustomSprite> promotionalSprites = null;
		static bool haltEverything = false;
		static bool texturesMade = false;
		public string ApplicationPackage;
		public bool is3DGame;
		List<string> packageCheck = null;
		private int currentPromotionIndex = -1;
		/// <summary>
		/// Icons download one at a time in list order, each waiting for the one before. The running
		/// app's own package is downloaded but not added, so it is never promoted. Rotation starts
		/// only after the whole loop ends.
		/// </summary>
		private IEnumerator makeTextures(){
			promotionalSprites.Clear();
			for(int i = 0;i<packages.Count;i++){
				if(is3DGame)
					url = "http://promo-server.example/CrossPromotion/"+platform+"/icons/"+packages[i]+".png";
				else
					url = "http://promo-server.example/CrossPromotion/2D/"+platform+"/icons/"+packages[i]+".png";
				log(url);
				Texture2D tex;
				
				// LoadImageIntoTexture resizes this 4x4 placeholder to match the downloaded image.
				tex = new Texture2D(4, 4, TextureFormat.Alpha8, false);
				WWW	 www = new WWW(url);
				
				yield return www;
				
				if(www.error != null)
				{
					Debug.Log("Error .. " + www.error);
					haltEverything = true;
				}
				else{
					log("Done.." + tex.texelSize);
					if(tex != null){
						www.LoadImageIntoTexture(tex);
						if(!ApplicationPackage.Equals(packages[i])){
							promotionalSprites.Add(new CustomSprite(tex,packages[i]));
						}
					}
				}
			}
			Debug.Log("Promotions" + promotionalSprites.Count);		
			texturesMade = true;
			log("Packages::"+packages.Count);
			// The first call comes after 3 seconds, then one every 3 seconds until OnDisable
			// cancels it.
			InvokeRepeating("verifyTextures",3,3);
		}
		
		
		IEnumerator start(){

			Debug.Log("CustomCrossPromoStarted..");
			platform = "Android";
			
			if(promotionalSprites == null){
				promotionalSprites = new List<CustomSprite>();
			}
		
			packageCheck = new List<string>();
			// Downloads again when there are no sprites or no icon pass has finished. Otherwise it
			// goes straight to rotating.
			if(promotionalSprites.Count == 0 || !texturesMade){
				string URL;
				if(is3DGame)
					URL = "http://promo-server.example/CrossPromotion/"+platform+"/Settings/crossPromo.txt";
				else
					URL = "http://promo-server.example/CrossPromotion/2D/"+platform+"/Settings/crossPromo.txt";
				WWW	 www = new WWW (URL);
				yield return www;
				
				if (www.error != null)
				{
					Debug.Log ("Error .. " + www.error);
					haltEverything = true;
				} else {
					// Splitting on both "\r" and "\n" and dropping empty entries turns "a\r\nb\n"
					// into ["a","b"].
					packages = new List<string> (www.text.Split (new string[] { "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries));
					if(packages.Count>0){
						StartCoroutine(makeTextures());
					}
				}

			}
			else{
				InvokeRepeating("verifyTextures",3,3);
			}
		}

		void OnEnable(){
			StartCoroutine(start());
		}
		void OnDisable(){
			// Without this cancel, each re-enable would stack another repeating call.
			CancelInvoke("verifyTextures");
		}
		
		private void verifyTextures(){
			try{
				// The index wraps around: with 3 sprites, index 2 resets to -1 and then steps to
				// 0. With no sprites the index becomes 0, so indexing throws and the outer catch
				// logs it.
				if(currentPromotionIndex >= promotionalSprites.Count-1){
					currentPromotionIndex =-1;
				}
				currentPromotionIndex++;
				log(currentPromotionIndex+"");
					
				gameObject.GetComponent<Image>().color = Color.white;
					gameObject.GetComponent<Image>().sprite = promotionalSprites[currentPromotionIndex]._sprite;
					log("verifyTextures "+currentPromotionIndex + " SIZE"+promotionalSprites.Count);
					try{
						StartCoroutine(updateImpressionsCounter());
					}catch(Exception e){
						
					}
			}catch(Exception e){
				Debug.Log("Error in verifyTextures:"+e.ToString());
			}
		}

		/// <summary>
		/// Discards every message.
		/// </summary>
		void log(string msg){
		}
		
		
		public void onClick(){
			// Ignores clicks before any sprite has been shown.
			if(currentPromotionIndex < 0 || currentPromotionIndex >= promotionalSprites.Count)
				return;
			try{
				StartCoroutine(updateClickCounter());
			}catch(Exception e){
				
			}
			Application.OpenURL("http://play.google.com/store/apps/details?id="+promotionalSprites[currentPromotionIndex]._package);
		}
		IEnumerator updateClickCounter(){
			string statsUrl
				= "http://promo-server.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+promotionalSprites[currentPromotionIndex]._package+"&click=1"+"&impression=0";
			log(statsUrl);
			WWW	www = new WWW(statsUrl);
			yield return www;
		}
		IEnumerator updateImpressionsCounter(){
			// packageCheck is rebuilt on each enable, so impressions count once per package per
			// enable.
			if(!packageCheck.Contains(promotionalSprites[currentPromotionIndex]._package)){
				string statsUrl = "http://promo-server.example/ads_mgmt/controllers/set_ads_stats.php?package_id="+promotionalSprites[currentPromotionIndex]._package+"&click=0"+"&impression=1";
				log(statsUrl);
				WWW	www = new WWW(statsUrl);
				packageCheck.Add(promotionalSprites[currentPromotionIndex]._package);
				yield return www;
			}
		}
	}
	internal class CustomSprite{
		public Sprite _sprite;
		public string _package;
		public CustomSprite(Texture2D tex,string package){
			// Uses the whole texture with its pivot at the centre.
			_sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
			_package = package;
		}
	}
}
