/*
 * Moves a background model toward the camera at 5 units per second with a random spin. Once it
 * passes z -10 it flags itself so that C_BGModelsManager can destroy it.
 */
using UnityEngine;

public class C_BGModel : MonoBehaviour {
	public Vector3 m_Vel;
	public Vector3 m_Rot;
	public bool m_Killme;
	
	// Use this for initialization
	void Start () {
		m_Vel = new Vector3(0,0,-5);
		transform.eulerAngles = new Vector3(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f));
		m_Rot = new Vector3(Random.Range(0f,10f),Random.Range(0f,10f),Random.Range(0f,10f));
		m_Killme = false;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += m_Vel*Time.deltaTime;
		Vector3 angles = transform.eulerAngles;angles += m_Rot*Time.deltaTime;transform.eulerAngles = angles;		
		if(transform.position.z < -10)	m_Killme = true;
	}
}
