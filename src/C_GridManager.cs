/*
 * The 16 by 9 sequencer grid behind the atoms: x is the step, y the row. Each cell's flash fades
 * at 1 a second, and cells holding a note keep a floor. NewBeat flashes the notes of the playing
 * column and, on beat 0, sends a background model past. CheckComplexity counts the notes.
 */
using UnityEngine;

public class C_GridManager : MonoBehaviour {
	public GameObject m_pCellPrefab;
	public GameObject[,] m_pGridCells;
	public float[,] m_pGridCellColor;
	public int m_FullCells;
	public float m_NoteFloor = 0.3f;
	
	public static C_GridManager m_Instance { get; private set; } 
	
	private void Awake() {
		m_Instance=this;
	}
	
	void Start () {
		m_pGridCells = new GameObject[16,9];
		m_pGridCellColor = new float[16,9];
		for(int x = 0; x < 16; x++) {
			for(int y = 0; y < 9; y++) {
				GameObject cell = Instantiate(m_pCellPrefab, new Vector3(x,y,1.5f), Quaternion.identity) as GameObject;
				cell.transform.parent = transform;
				cell.name = "P_GridCell "+x+" "+y;
				m_pGridCells[x,y] = cell;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		bool[,] sequence = C_AudioManager.m_Instance.m_Sequence;
		for(int x = 0; x < 16; x++) {
			for(int y = 0; y < 9; y++) {
				if(m_pGridCellColor[x,y] > 0) {
					m_pGridCellColor[x,y] -= 1.0f*Time.deltaTime;
					if(m_pGridCellColor[x,y] < 0) m_pGridCellColor[x,y] = 0;
				}
				float tint = m_pGridCellColor[x,y];
				if(sequence[y,x]) tint = Mathf.Max(tint, m_NoteFloor);
				m_pGridCells[x,y].renderer.material.SetColor("_TintColor", new Color(tint,tint,tint));
			}
		}
	}
	
	public void NewBeat(int beat) {
		for(int y = 0; y < 9; y++) {
			if(C_AudioManager.m_Instance.m_Sequence[y,beat]) {
				m_pGridCellColor[beat,y] = 1.0f;
			}
		}
		if(beat == 0) {
			C_BGModelsManager.m_Instance.AddBGModel(new Vector3(Random.Range(-10f,25f), Random.Range(-6f,14f), 50));
		}
	}
	
	/// <summary>
	/// Counts the notes in rows 0 to 8 and shows a changed count with a pulse.
	/// </summary>
	public void CheckComplexity() {
		int count = 0;
		for(int y = 0; y < 9; y++) {
			for(int x = 0; x < 16; x++) {
				if(C_AudioManager.m_Instance.m_Sequence[y,x]) count++;
			}
		}
		if(count == m_FullCells) return;
		m_FullCells = count;
		C_ComplexityText.m_Instance.SetComplexity(count);
		C_ComplexityText.m_Instance.m_FontSize = 1.0f;
	}
	
	public void ClearGrid() {
		C_AudioManager.m_Instance.ClearSequence();
		CheckComplexity();
	}
}
