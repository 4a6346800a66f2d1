/*
 * Spawns effects. Awake publishes this as m_Instance, and AddFx instantiates the prefab at index
 * type, parents it here and names it by type.
 */
using UnityEngine;

public class C_ParticleManager : MonoBehaviour 
{
	public static C_ParticleManager m_Instance {get;private set;}
	public GameObject[] P_ParticlePrefabs;
	
	void Awake () 
	{
		m_Instance = this;
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
	
	}
	public void AddFx(Vector3 location,int type)
	{
		GameObject newP = (GameObject)Instantiate(P_ParticlePrefabs[type],location,Quaternion.identity);
		newP.transform.parent = transform;
		newP.name = "P_Particle "+type;
	}
}
