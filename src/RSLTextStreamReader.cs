using System.IO;

// Reads the bytes of a text STL file as lines (RuntimeStlLoader).
public class RSLTextStreamReader : StreamReader
{
	public RSLTextStreamReader(byte[] data) : base(new MemoryStream(data))
	{
	}
}
