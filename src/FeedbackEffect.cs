/*
 * Camera image effect that feeds each rendered frame back into the next one. A half-resolution
 * accumulation texture holding the last output is drawn through a shader material onto the new
 * frame, and the result is stored again and shown. Scale, Rotation, Center and Blend are passed to
 * the shader every frame.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(Camera))]
public class FeedbackEffect : MonoBehaviour
{
    public Shader Shader = null;

    [Range(0, 1)]
    public float Blend = 0.1f;

    [SerializeField]
    private float m_fRotation;

    [SerializeField]
    private float m_fAlpha;

    public Vector4 Center = new Vector4(0.5f, 0.5f, 0, 0);

    RenderTexture m_AccumTexture;

    int m_sMainTexID;
    int m_sBlendID;
    int m_sRotateID;
    int m_sCenterID;

    float m_fAspect = 1;
    Material m_Material = null;

    [SerializeField]
    private float m_fScale = 1.0f;

    public float Scale {
        set { m_fScale = value; }
        get { return m_fScale; }
    }

    public float Rotation {
        set { m_fRotation = value; }
        get { return m_fRotation; }
    }

    void Awake()
    {
        m_sMainTexID = Shader.PropertyToID("_MainTex");
        m_sBlendID = Shader.PropertyToID("_Blend");
        m_sRotateID = Shader.PropertyToID("_Rotate");
        m_sCenterID = Shader.PropertyToID("_Center");
    }

    void OnEnable()
    {
        // Shader must be assigned before enabling; the material is rebuilt on every enable, and
        // OnDisable destroys it.
        m_Material = new Material(Shader);
        m_Material.hideFlags = HideFlags.HideAndDontSave;
    }

    protected void OnDisable()
    {
        if (m_AccumTexture != null) DestroyImmediate(m_AccumTexture);
        if (m_Material != null) DestroyImmediate(m_Material);
        m_AccumTexture = null;
        m_Material = null;
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (m_AccumTexture == null)
        {
            if (m_AccumTexture == null)
                DestroyImmediate(m_AccumTexture);
            m_AccumTexture = null;
            // Created once at half the source size and seeded with the current frame, so the first
            // feedback pass has an image to draw.
            m_AccumTexture = new RenderTexture(source.width / 2, source.height / 2, 0);
            m_AccumTexture.hideFlags = HideFlags.HideAndDontSave;
            Graphics.Blit(source, m_AccumTexture);
        }

        m_Material.SetTexture(m_sMainTexID, m_AccumTexture);
        m_Material.SetFloat(m_sBlendID, Blend);

        float rotX = Mathf.Cos(m_fRotation) * m_fScale;
        float rotY = Mathf.Sin(m_fRotation) * m_fScale;

        // Packs a 2x2 rotate-and-scale matrix (Rotation in radians), with the second and fourth
        // entries divided by m_fAspect; Rotation 0 and Scale 0.8 give (0.8, 0, 0, 0.8).
        m_Material.SetVector(m_sRotateID, new Vector4(rotX, -rotY / m_fAspect, rotY, rotX / m_fAspect));
        m_Material.SetVector(m_sCenterID, Center);

        m_AccumTexture.MarkRestoreExpected();
        Graphics.Blit(m_AccumTexture, source, m_Material);

        // Copying the composited frame back makes it the previous frame for the next pass, which
        // is what produces the trail.
        Graphics.Blit(source, m_AccumTexture);
        Graphics.Blit(source, destination);
    }
}
