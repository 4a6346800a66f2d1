/*
 * Shows and enables the parent button and its text child only in demo mode, rechecking C_Persist
 * every frame; BuyMe opens a store page in the browser.
 */
using UnityEngine;

public class C_BuyButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(C_Persist.m_Instance != null) {
			if(C_Persist.m_Instance.m_Demo) {
				transform.parent.renderer.enabled = true;
				transform.parent.Find("text").renderer.enabled = true;
				transform.parent.GetComponent<UIButton>().controlIsEnabled = true;
			}else {
				transform.parent.renderer.enabled = false;
				transform.parent.Find("text").renderer.enabled = false;
				transform.parent.GetComponent<UIButton>().controlIsEnabled = false;
			}
		}
	}
	
	//this is ONLYYYYY because util for mac can't continue the game properly after testing on the app store
	public void BuyMe() {
		Application.OpenURL("http://www.studio.example/avseq-for-mac/");
	}
}
