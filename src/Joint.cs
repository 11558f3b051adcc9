/*
 * Orients a joint marker's sprite toward a camera every frame, keeps the joint at the world size
 * it had in Start, and hides the sprite and disables the collider while the joint is marked
 * connected. The owning Parts object is found two levels up the hierarchy in Awake, and the sprite
 * is expected as child 0; Update depends on both being present.
 */
using UnityEngine;

public class Joint : MonoBehaviour
{
    //　前後左右上下のどのジョイントかの変数
    public int JointNum;
    [HideInInspector]
    public Transform m_ParentPartsObj;

    [HideInInspector]
    public bool m_bIsSelect;
    [HideInInspector]
    public bool m_bIsConnect;

    private Parts m_ParentParts;
    private Transform m_SpriteObj;  
    private Vector3 m_vOriginalScale;
  
    private SpriteRenderer      m_Sprite;
    private Color               m_DefaultColor;

    private void Awake()
    {
        // Assumes the joint sits exactly two levels below its Parts object; a shallower hierarchy
        // throws here.
        m_ParentPartsObj = transform.parent.parent;
        m_ParentParts = m_ParentPartsObj.GetComponent<Parts>();
    }

    // Use this for initialization
    void Start () {
        m_SpriteObj = transform.GetChild(0);
        m_vOriginalScale = transform.lossyScale;

        m_Sprite    = m_SpriteObj.GetComponent<SpriteRenderer>();
        m_DefaultColor = m_Sprite.color;
    }
	
	// Update is called once per frame
	void Update ()
    {
        //　オブジェクト取得
        Transform target = null;

        // モジュール判定
        if (GetComponentInParent<Module>() != null)
        {
            // モジュールの取得
            if (GetComponentInParent<Module>().gameObject == CreateManager.Instance.CreObj)
            {
                // 作ってるオブジェクトに所属していたら
                target = CameraManager.Instance.SubCamera.transform;
            }
            else
            {
                // Joints inside a Module face the sub camera only when that Module is the object
                // currently being created.
                target = CameraManager.Instance.ModelingCamera.transform;
            }
        }
        else
        {
            // Parts outside any Module face the modeling camera unless they belong to the object
            // currently being created, which faces the sub camera.
            target = CameraManager.Instance.ModelingCamera.transform;

            // ワールドオブジェクト判定
            if(m_ParentParts.gameObject == CreateManager.Instance.CreObj)
            {
                target = CameraManager.Instance.SubCamera.transform;
            }
        }

        m_SpriteObj.LookAt(target);

        //　常に一定の大きさにサイズ調整
        _ResizeDefaultScale();

		_ChangeConnectColor ();
    }

    /// <summary>
    /// スプライトの変更
    /// </summary>
    public void SetJointSelect(Sprite setSprite)
    {
        if (m_SpriteObj != null)
        {
            m_SpriteObj.GetComponent<SpriteRenderer>().sprite = setSprite;
        }
    }

    /// <summary>
    /// 常にデフォルトの大きさ
    /// </summary>
    private void _ResizeDefaultScale()
    {
        Vector3 myScale = transform.lossyScale;
        Vector3 ScaleThis = transform.localScale;

        // Divides out the current world scale and multiplies by the one recorded in Start; for
        // example local 1 under a world scale of 2 with an original of 1 becomes 0.5, restoring
        // world size 1.
        transform.localScale = new Vector3(ScaleThis.x / myScale.x * m_vOriginalScale.x, ScaleThis.y / myScale.y * m_vOriginalScale.y, ScaleThis.z / myScale.z * m_vOriginalScale.z);
    }
    
    /// <summary>
    /// ジョイントが接続状態になった時にスプライトを非表示にすると同時にタッチ判定を消す
    /// </summary>
	private void _ChangeConnectColor()
	{
		// Checked every frame, so changing m_bIsConnect takes effect on the next Update.
		if(m_bIsConnect)
		{
			GetComponent<Collider>().enabled = false;
			transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
            GetComponent<Collider>().enabled = true;
            transform.GetChild(0).gameObject.SetActive(true);
		}
	}
}
