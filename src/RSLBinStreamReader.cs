using System.IO;

// Reads the bytes of a binary STL file (RuntimeStlLoader).
public class RSLBinStreamReader : BinaryReader
{
	public RSLBinStreamReader(byte[] data) : base(new MemoryStream(data))
	{
	}
}
