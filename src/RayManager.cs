/*
 * Casts rays through the mouse position to find what lies under it and to place or remove parts.
 * Each frame Update stores the main camera's hit in m_RayCast and destroys any pending created
 * object when the ray hits nothing. Clicks are handled only when the pointer is not over UI.
 * ObjSelect spawns a part prefab under the vehicle centre. The public helpers return the collider
 * under the mouse for a given camera, or test whether the planet layer lies between a point and
 * the planet.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// マウスのレイを取得・状態変更
/// </summary>
public class RayManager : SingletonMonoBehaviour<RayManager> {

    /// <summary>
    /// マウスのレイの取得
    /// </summary>
    public RaycastHit m_RayCast;

    /// <summary>
    /// カメラの取得
    /// </summary>
    private Camera      m_mainCamera;

    /// <summary>
    /// 作成したオブジェクトの取得
    /// </summary>
    private GameObject  m_CreObj;

    /// <summary>
    /// プリミティブの取得
    /// </summary>
    private PrimitiveType m_PriType;

    /// <summary>
    /// マウスの位置
    /// </summary>
    Vector3  m_vMousePos = Vector3.zero;

    /// <summary>
    /// オブジェクトの状態
    /// </summary>
    private enum OPERATION_TYPE {
        NONE,       //なし
        CREATE,     //作成
        DELETE,     //削除
    };

    /// <summary>
    /// オブジェクトの状態設定
    /// </summary>
    private OPERATION_TYPE m_eOpeType;


    /// <summary>
    /// カメラを宣言
    /// </summary>
    void Start () { m_mainCamera = Camera.main; }

    /// <summary>
    /// マウスレイの取得・UIがマウスと重なっている場合はクリック入力しない
    /// </summary>
    void Update () {
        GetRayHit();
        // GetRayHit runs before this check, so the stored hit stays current even while the pointer
        // is over UI; only click handling is skipped.
        if ( EventSystem.current.IsPointerOverGameObject() ) { return; }
        _InputMouse();
    }

    /// <summary>
    /// マウスのレイの取得・作成したオブジェクトの削除
    /// </summary>
    private void GetRayHit() {
        // レイの命中情報
        RaycastHit hit;
        Ray ray = m_mainCamera.ScreenPointToRay( Input.mousePosition );

        // On a miss m_RayCast is left unchanged and still holds the previous hit.
        if ( Physics.Raycast( ray, out hit ) ) {
            m_RayCast = hit;
        }
        // 命中情報がなかった場合、生成したオブジェクトを削除する
        else {
            if ( m_CreObj != null ) { Destroy( m_CreObj ); }
        }
    }

    /// <summary>
    /// マウスの状態変更
    /// </summary>
    private void _InputMouse() {
        switch ( m_eOpeType ) {
            case OPERATION_TYPE.CREATE:
                if ( Input.GetMouseButton( 0 ) ) {
                    Vector3 hitPos = m_RayCast.point;
                    if ( m_CreObj == null ) {
                        m_CreObj.transform.position = hitPos;
                    }
                    else {
                        // The position is rewritten only when the mouse has moved since the last
                        // write.
                        if ( m_vMousePos != Input.mousePosition ) {
                            m_vMousePos = Input.mousePosition;
                            m_CreObj.transform.position = hitPos;
                        }
                    }
                }
                break;
            case OPERATION_TYPE.DELETE:
                if ( Input.GetMouseButtonDown( 0 ) ) {
                    // Destroys whatever the stored hit refers to, which can be a hit from an
                    // earlier frame if the current ray missed.
                    Destroy( m_RayCast.transform.gameObject );
                }
                break;
        }
    }

    /// <summary>
    /// マウスレイのトランスフォームを戻す
    /// </summary>
    public Transform GetRayTrans( Camera camera ) {
        // When UIManager reports the pointer on UI this returns null before any raycast.
        // GetRayTransInRader does the same work without this check.
        if ( SingletonMonoBehaviour<UIManager>.Instance.m_bUIPoint ) return null;

        // The mouse must lie inside the camera's viewport rectangle, so for a camera drawing only
        // part of the screen, positions outside that area return null.
        if ( camera.pixelRect.Contains( Input.mousePosition ) ) {
            RaycastHit rayHit;
            Ray ray = camera.ScreenPointToRay( Input.mousePosition );
            if ( Physics.Raycast( ray, out rayHit ) ) {
                return rayHit.collider.transform;
            }
        }
        return null;
    }

    public Transform GetRayTransInRader(Camera camera)
    {
        if (camera.pixelRect.Contains(Input.mousePosition))
        {
            RaycastHit rayHit;
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out rayHit))
            {
                    return rayHit.collider.transform;
            }
        }     
        return null;
    }   

    /// <summary>
    /// オブジェクトの入手先
    /// </summary>
    public void ObjSelect( int value ) {
        if (value == 0) {
            m_CreObj = Instantiate( Resources.Load( "Parts/partsCapsule" ) ) as GameObject;
        }
        
        if ( value == 1 ) {
            m_CreObj = Instantiate( Resources.Load( "Parts/partsSphere" ) ) as GameObject;
        }
        
        if ( value == 2 ) {
            m_CreObj = Instantiate( Resources.Load( "Parts/partsCube" ) ) as GameObject;
        }
        m_CreObj.transform.parent       = SingletonMonoBehaviour<CameraManager>.Instance.MobilmoCenter;
        m_CreObj.transform.localPosition  = new Vector3( 5f, 0, 0 );
        // Clearing m_CreObj after placing the part means later frames neither move it with the
        // mouse nor destroy it on a ray miss.
        m_CreObj                        = null;
    }

    public bool IsMobilmoToWorldRay( Vector3 pos )
    {
        bool ret = false;
        Transform t = SingletonMonoBehaviour<WorldManager>.Instance.m_Planet;
        Vector3 direction = ( t.position - pos ).normalized;
        float dis = Vector3.Distance( pos, t.position );
        // The ray starts 5 units behind pos, on the side away from the planet, and runs dis long,
        // so it ends 5 units short of the centre. For pos 100 units from the centre it starts at
        // 105 and stops at 5. Only colliders on the Planet layer count as a hit.
        Vector3 start = pos - direction * 5f;
        RaycastHit hit;
        if ( Physics.Raycast( start, direction, out hit, dis, 1 << LayerMask.NameToLayer( "Planet" ) ) ) {
            ret = true;
        }
        return ret;
    }
}
