/*
 * On start, picks the logo sprite for this object's Image from GameStartManager.systemLanguage:
 * the Japanese logo, the Vietnamese logo, or the English logo for anything else, including null.
 */
using UnityEngine;
using UnityEngine.UI;
public class Logo : MonoBehaviour {
	public Sprite logoEN;
	public Sprite logoJP;
	public Sprite logoVI;
	private Image thisImage;
	
	// Use this for initialization
	void Start () {
		thisImage = GetComponent<Image>();
		if (GameStartManager.systemLanguage == "Japanese") {
			
			thisImage.sprite = logoJP;
		} else if (GameStartManager.systemLanguage == "Vietnamese") {
			
			thisImage.sprite = logoVI;
		} else {
			thisImage.sprite = logoEN;

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
