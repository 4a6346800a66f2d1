using UnityEngine;
#pragma warning disable 1591

public class C_TyperButton : MonoBehaviour {
	
	public string m_StringChar;
	
	// Use this for initialization
	void Start () {
		// Requires an IUIObject component on this object.
		IUIObject obj		 = (IUIObject)GetComponent(typeof(IUIObject));
		obj.AddInputDelegate( MyDelegate );
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void MyDelegate ( ref POINTER_INFO ptr ) {
		// Only taps type a character; other pointer events are ignored.
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			C_Typer.m_Instance.HitButton( m_StringChar );
		}
	}
}
