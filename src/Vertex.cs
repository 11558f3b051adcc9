// A point of an STL mesh, kept as the file's 4-byte floats (STLPreprocessor, VertexComparer).
public struct Vertex
{
	public float x;
	public float y;
	public float z;
}
