/*
 * Moves the custom cursor to the mouse's world position on the play plane and hides the system
 * cursor. Each frame it sets the cursor material: maxed when the player's current chain is full,
 * invalid for one frame after m_IsValid is cleared, and normal otherwise.
 */
using UnityEngine;

public class C_CrossHair : MonoBehaviour {
	public Vector3 m_MousePos;
	private Camera m_pCamera;
	public float m_Offset;
	public Material m_Normal;
	public Material m_Maxed;
	public Material m_Invalid;
	
	public bool m_IsValid;
	
	public static C_CrossHair m_Instance { get; private set; } 
	
	// Use this for initialization
	private void Awake() {
		m_Instance=this;
	}
	
	void Start () {
		m_pCamera = GameObject.Find("P_Camera").camera;
		Screen.showCursor = false;
		m_IsValid = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		//modify mouse position based on m_Offset so that OSC is positioned at finger tip when working from remote device / tablet. Accessed via m_Instance from OSC class
		m_MousePos = Input.mousePosition;
		Vector3 worldpos = m_pCamera.ScreenToWorldPoint(new Vector3(m_MousePos.x,m_MousePos.y,10.8f)); //10.8f refers to camera z 

		
		//10.8f refers to Z distance from camera, platform is always at 0
		worldpos.x -= 0.5f; 
		// The cursor sits half a unit left of the pointer plus m_Offset; an offset of 0.25 puts it
		// 0.75 units left.
		worldpos.x -= m_Offset; //refers to custom cursor in middle for full accuracy, include offset for manual OSC
		
		transform.position = worldpos;
		
		//material check for current chain under mouse cursor - can be optimised, but works just fine.
		if(C_Player.m_Instance == null) return;
		
		if(C_Player.m_Instance.m_C_Chains[C_Player.m_Instance.m_CurrentChain].m_CurrChainLength >= C_Player.m_Instance.m_C_Chains[C_Player.m_Instance.m_CurrentChain].m_MaxChainLength){
			renderer.material = m_Maxed;
		}else {
			if(m_IsValid) {
				renderer.material = m_Normal;
			}else {
				renderer.material = m_Invalid;
				// Resetting here means m_IsValid must be cleared again every frame to keep the
				// invalid look.
				m_IsValid = true;
			}
		}
		

		
		
	}
}
