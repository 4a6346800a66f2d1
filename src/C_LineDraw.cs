/*
 * Draws the chain's line into the mesh of its MeshFilter: a thin strip through the points in
 * order, two triangles a segment. ClearMe empties the mesh.
 */
using UnityEngine;

public class C_LineDraw : MonoBehaviour {
	public float m_Width = 0.05f;
	public Mesh m_Mesh;
	
	public void Init() {
		m_Mesh = new Mesh();
		GetComponent<MeshFilter>().mesh = m_Mesh;
	}
	
	public void MakeLineList(Vector3[] points) {
		int segments = points.Length-1;
		Vector3[] vertices = new Vector3[segments*4];
		Vector2[] uvs = new Vector2[segments*4];
		int[] triangles = new int[segments*6];
		
		for(int c = 0; c < segments; c++) {
			// The strip is widened across the segment's direction in the play plane.
			Vector3 along = (points[c+1]-points[c]).normalized;
			Vector3 side = new Vector3(-along.y, along.x, 0)*m_Width;
			vertices[c*4] = points[c]-side;
			vertices[c*4+1] = points[c]+side;
			vertices[c*4+2] = points[c+1]+side;
			vertices[c*4+3] = points[c+1]-side;
			uvs[c*4] = new Vector2(0,0);
			uvs[c*4+1] = new Vector2(0,1);
			uvs[c*4+2] = new Vector2(1,1);
			uvs[c*4+3] = new Vector2(1,0);
			triangles[c*6] = c*4;
			triangles[c*6+1] = c*4+1;
			triangles[c*6+2] = c*4+2;
			triangles[c*6+3] = c*4+2;
			triangles[c*6+4] = c*4+3;
			triangles[c*6+5] = c*4;
		}
		
		m_Mesh.triangles = new int[0];
		m_Mesh.vertices = vertices;
		m_Mesh.uv = uvs;
		m_Mesh.triangles = triangles;
	}
	
	public void ClearMe() {
		m_Mesh.triangles = new int[0];
		m_Mesh.vertices = new Vector3[0];
		m_Mesh.uv = new Vector2[0];
	}
}
