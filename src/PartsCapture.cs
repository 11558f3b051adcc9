/*
 * Renders each part from Captures.GetChildrenWithoutGrandchildren alone through CaptureCamera and
 * saves it as a PNG named after the part. Start clears the background and runs CaptureToOrder.
 * CaptureToOrder hides every part, then shows, captures and destroys them one at a time, half a
 * second apart.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PartsCapture : MonoBehaviour
{
    public Camera CaptureCamera;

    public string Name;
    public int Width;
    public int Height;

    public GameObject Captures;

    private void Start()
    {
        // With clear flags set to a transparent solid colour the camera does not draw the skybox, so
        // captures carry no background.
        IgnoreSkybox();
        StartCoroutine(CaptureToOrder());
    }

    public void IgnoreSkybox()
    {
        CaptureCamera.clearFlags = CameraClearFlags.SolidColor;
        CaptureCamera.backgroundColor = Color.clear;
    }

    public IEnumerator CaptureToOrder()
    {
        var parts = Captures.GetChildrenWithoutGrandchildren();
        Debug.Log(parts.Length);
        // init
        foreach (var part in parts)
        {
            // Each part's first child stays hidden through its capture, since only the part itself
            // is re-enabled below.
            part.GetChild(0).gameObject.SetActive(false);
            part.SetActive(false);
        }

        // capture
        for (var i = 0; i < parts.Length; i++)
        {
            var part = parts[i];
            part.SetActive(true);
            Name = part.name;
			yield return StartCoroutine(Capture(Name));
			// The part is destroyed once captured, so it never appears in a later image.
			Destroy(part);
			yield return new WaitForSeconds(0.5f);	
        }  
    }

    public IEnumerator Capture(string name)
    {
        // Waiting for the end of the frame lets the newly enabled part be in the scene before
        // rendering.
        yield return new WaitForEndOfFrame();
 
        // The 24 is the depth buffer bit count; the image is Width by Height pixels.
        var rt = new RenderTexture(Width, Height, 24);
        CaptureCamera.targetTexture = rt;
        var tex = new Texture2D(Width, Height, TextureFormat.ARGB32, false);

        CaptureCamera.Render();

        RenderTexture.active = rt;
        tex.ReadPixels(new Rect(0, 0, Width, Height), 0, 0);
        CaptureCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
 
        byte[] bytes = tex.EncodeToPNG();
		// For a part named Wheel the file lands at Application.dataPath/_PQ/Captures/Wheel.png,
		// and any existing file of that name is overwritten.
		var dirPath = Application.dataPath + "/" + "_PQ" + "/Captures";
        if (!Directory.Exists(dirPath))
        {
            Directory.CreateDirectory(dirPath);
        }
        var savePath = dirPath + "/" + name+".png";

        File.WriteAllBytes(savePath, bytes);
    }

}
