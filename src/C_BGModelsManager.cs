/*
 * Spawns background models from the current level's prefab and destroys those that flag themselves
 * done. AddBGModel refuses once 17 are alive and gives each new model a random scale between 0.2
 * and 0.6 per axis. Update scans the list every frame and removes the flagged entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_BGModelsManager : MonoBehaviour {
	public GameObject m_pBGModelPrefab;
	public List<GameObject> m_BGModelList = new List<GameObject>();
	
	public static C_BGModelsManager m_Instance { get; private set; } 
	
	// Use this for initialization
	private void Awake() {
		m_Instance=this;
	}
	
	void Start () {
		Reset();	
	}
	
	public void Reset() {
		// Must run before AddBGModel, which instantiates this prefab.
		m_pBGModelPrefab = C_LevelManager.m_Instance.ReturnLevel().m_pBGModelPrefab;
	}
	
	// Update is called once per frame
	void Update () {
		CheckToRemove();
	}
	
	void CheckToRemove() {
		for(int c = 0; c < m_BGModelList.Count; c++) {
			C_BGModel M = m_BGModelList[c].GetComponent<C_BGModel>();
			if(M.m_Killme) {
				Destroy(m_BGModelList[c]);
				m_BGModelList.RemoveAt(c);
				c--;
			}
		}
	}
	
	public void AddBGModel(Vector3 spawnpos) {
		if(m_BGModelList.Count > 16) return;
		GameObject BGModel = Instantiate(m_pBGModelPrefab,spawnpos, Quaternion.identity) as GameObject;
		BGModel.transform.parent = transform;	
		BGModel.name = "P_BGModel";
		Vector3 randScale = new Vector3(Random.Range(0.2f, 0.6f), Random.Range(0.2f, 0.6f), Random.Range(0.2f, 0.6f));
		BGModel.transform.localScale = randScale;
		m_BGModelList.Add(BGModel);
	}

}
