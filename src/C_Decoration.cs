/*
 * Spins the object continuously at 1, 1.5 and 2 degrees per second around x, y and z.
 */
using UnityEngine;

public class C_Decoration : MonoBehaviour {
	public Vector3 m_Rot;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		m_Rot.x += Time.deltaTime;
		m_Rot.y += Time.deltaTime*1.5f;
		m_Rot.z += Time.deltaTime*2.0f;
		transform.eulerAngles = m_Rot;
	}
}
