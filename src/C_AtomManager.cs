/*
 * Spawns the atoms under itself: one of a random type every m_SpawnDelay seconds at a random
 * point of the field, drifting slowly, while fewer than m_MaxAtoms are alive. AddAtom also serves
 * the split and note atoms.
 */
using UnityEngine;

public class C_AtomManager : MonoBehaviour {
	public GameObject m_pAtomPrefab;
	public float m_SpawnDelay = 1.0f;
	public int m_MaxAtoms = 20;
	public float m_SpawnTimer;
	
	// Plain colours, slow down, speed up, freeze and the three splits; note atoms come from C_Player.
	private int[] m_SpawnTypes = {0,1,2,5,6,7,10,11,12};
	
	public static C_AtomManager m_Instance { get; private set; } 
	
	private void Awake() {
		m_Instance=this;
	}
	
	// Update is called once per frame
	void Update () {
		m_SpawnTimer += Time.deltaTime;
		if(m_SpawnTimer < m_SpawnDelay) return;
		m_SpawnTimer = 0;
		
		if(transform.childCount >= m_MaxAtoms) return;
		
		int type = m_SpawnTypes[Random.Range(0,m_SpawnTypes.Length)];
		Vector3 pos = new Vector3(Random.Range(0f,15f), Random.Range(0f,8f), 1);
		Vector3 vel = new Vector3(Random.Range(-0.4f,0.4f), Random.Range(-0.4f,0.4f), 0);
		AddAtom(type, pos, vel);
	}
	
	public void AddAtom(int type, Vector3 pos, Vector3 vel) {
		GameObject atom = Instantiate(m_pAtomPrefab, pos, Quaternion.identity) as GameObject;
		atom.transform.parent = transform;
		atom.name = "P_Atom "+type;
		C_Atom c_Atom = atom.GetComponent<C_Atom>();
		c_Atom.m_Type = type;
		c_Atom.m_Vel = vel;
	}
}
