using UnityEngine;

// Ripples the water surface of a mesh built at run time: circular waves from the local origin
// move up and down the vertices. MeshCreatorHouse1/2 call OnMeshCreated once the mesh is set;
// a frame written into the same mesh later becomes the new rest shape.
public class WaterRipplesHouse : MonoBehaviour
{
	const float Height = 0.02f, WaveLength = 0.5f, Speed = 1f;

	Mesh m_Mesh;
	Vector3[] m_Rest;
	Vector3[] m_Written;

	public void OnMeshCreated()
	{
		m_Mesh = GetComponent<MeshFilter>().mesh;
		m_Rest = m_Mesh.vertices;
		m_Written = null;
	}

	void LateUpdate()
	{
		if (m_Mesh == null)
		{
			return;
		}
		Vector3[] current = m_Mesh.vertices;
		if (!_Same(current, m_Written))
		{
			m_Rest = current;
		}
		Vector3[] v = new Vector3[m_Rest.Length];
		float phase = Time.time * Speed;
		for (int i = 0; i < v.Length; i++)
		{
			Vector3 p = m_Rest[i];
			float d = Mathf.Sqrt(p.x * p.x + p.z * p.z);
			p.y += Height * Mathf.Sin((d / WaveLength - phase) * 2f * Mathf.PI);
			v[i] = p;
		}
		m_Mesh.vertices = v;
		m_Mesh.RecalculateNormals();
		m_Written = v;
	}

	static bool _Same(Vector3[] a, Vector3[] b)
	{
		if (a == null || b == null || a.Length != b.Length)
		{
			return false;
		}
		for (int i = 0; i < a.Length; i++)
		{
			if (a[i] != b[i])
			{
				return false;
			}
		}
		return true;
	}
}
