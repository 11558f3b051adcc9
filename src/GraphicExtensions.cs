using UnityEngine;
using UnityEngine.UI;

// Colour and UV helpers on UI graphics.
public static class GraphicExtensions
{
	// Changes only the alpha; int arguments (0, 1) convert to float.
	public static void SetAlpha(this Graphic self, float alpha)
	{
		Color c = self.color;
		c.a = alpha;
		self.color = c;
	}

	// Moves the texture's offset and keeps its size.
	public static void SetUV(this RawImage self, Vector2 uv)
	{
		Rect r = self.uvRect;
		self.uvRect = new Rect(uv.x, uv.y, r.width, r.height);
	}
}
