/*
 * One atom on the field. m_Type: 0 to 2 plain colours, 5 slow down, 6 speed up, 7 freeze, 8 note,
 * 10 to 12 split into types 0 to 2. m_ColorType is the colour 0 to 2, or 3 for the types that
 * match any colour. It drifts by m_Vel, grows while in a chain, and is destroyed once cleared or
 * once it leaves the field, which clears C_Persist.m_NoneDropped.
 */
using UnityEngine;

public class C_Atom : MonoBehaviour {
	public int m_Type;
	public int m_ColorType;
	public Vector3 m_Vel;
	public bool m_InChain;
	public bool m_ClearMe;
	
	void Start () {
		if(m_Type <= 2) {
			m_ColorType = m_Type;
		}else if(m_Type >= 10 && m_Type <= 12) {
			m_ColorType = m_Type-10;
		}else {
			m_ColorType = 3;
		}
		GetComponent<C_SpriteTexture>().SetSprite(m_Type);
	}
	
	public void AddToChain() {
		m_InChain = true;
		GetComponent<C_SpriteTexture>().m_TargetScale = 1.5f;
	}
	
	// Update is called once per frame
	void Update () {
		if(!m_InChain) {
			GetComponent<C_SpriteTexture>().m_TargetScale = 1.0f;
		}
		transform.position += m_Vel*Time.deltaTime;
		
		if(m_ClearMe) {
			Destroy(gameObject);
			return;
		}
		
		Vector3 pos = transform.position;
		if(pos.x < -1 || pos.x > 16 || pos.y < -1 || pos.y > 9) {
			Destroy(gameObject);
			C_Persist.m_Instance.m_NoneDropped = false;
		}
	}
}
