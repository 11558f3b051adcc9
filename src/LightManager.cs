/*
 * Keeps the scene lights, keyed by eLIGHTTYPE, and switches them on or off for each scene. It also
 * keeps the first light in LightList placed relative to the player object. Start builds the
 * dictionary from the inspector list and records the first light's pose. TeleportLight re-aims
 * that light at the player and makes the result the new base pose. In WORLD and MINIGAME_PLAY
 * scenes, Update turns the base pose by how far the player has moved around the origin.
 */
using UnityEngine;
using System.Collections.Generic;

//デフォルトシーンライトタイプ
public enum eLIGHTTYPE
{
    CREATE_CORE,
    CREATE_PARTS,
    MYPAGE,
    WORLD,
    MINIMAP,
    LOADING,
    MAX
}

//ライトオブジェクト名とシーンライトのセットにするためのクラス
[System.Serializable]
public class lightObj
{
    /// <summary>
    /// Pairs a type with a Light so that LightList can be filled in the inspector.
    /// </summary>
    public eLIGHTTYPE   type;
    public Light        light;
}


public class LightManager : SingletonMonoBehaviour<LightManager>
{
    //デフォルトライトリスト
    public lightObj[] LightList;

    //Parentが動いた場合に補正値として欲しい
    private Vector3 defaultPosition;
    /// <summary>
    /// Base pose of LightList[0], set in Start and TeleportLight. Update rotates from this pose,
    /// never from the light's current pose.
    /// </summary>
    private Vector3 defaultLightPosition;
    /// <summary>
    /// Filled once in Start. InitSceneLight and SimpleLight index it directly, so using a type that
    /// is absent from LightList throws KeyNotFoundException.
    /// </summary>
    private Dictionary<eLIGHTTYPE, Light> lightDic = new Dictionary<eLIGHTTYPE, Light>();

    private Quaternion defaultLightRot = Quaternion.identity;

    void Start ()
    {
        for (int i = 0; i < LightList.Length; i++)
        {
            // Dictionary.Add throws if two entries in LightList share the same type.
            lightDic.Add(LightList[i].type, LightList[i].light);
        }
        
        // LightList[0] is the light that follows the player, so the list needs at least one entry.
        defaultLightPosition = LightList[0].light.transform.position;
        defaultLightRot = LightList[0].light.transform.rotation;
    }
	
    void Update()
    {
        //ワールドとミニゲームの場合だけ
        if (SceneManager.Instance.m_SceneType == eSCENETYPE.WORLD || SceneManager.Instance.m_SceneType == eSCENETYPE.MINIGAME_PLAY)
        {
            if (PlayerMobilmoManager.Instance.m_MobilmoObj)
            {
                //Parentの移動しただけの向き分だけ元に戻す
                var diff = Quaternion.FromToRotation(PlayerMobilmoManager.Instance.m_vSavePos, PlayerMobilmoManager.Instance.m_MobilmoObj.transform.position);
                LightList[0].light.transform.position = diff * defaultLightPosition;
                LightList[0].light.transform.rotation = diff * defaultLightRot;
            }
        }
    }

    //シーンごとのライトセッティング
    public void InitSceneLight(eSCENETYPE sceneType)
    {
        // Scene types not listed here leave every light unchanged. WORLDMAP only changes the
        // minimap light's intensity and angle, without enabling or disabling anything.
        switch (sceneType)
        {
            case eSCENETYPE.CREATE:        //Create
                lightDic[eLIGHTTYPE.CREATE_CORE].enabled = true;
                lightDic[eLIGHTTYPE.CREATE_PARTS].enabled = true;

                lightDic[eLIGHTTYPE.MYPAGE].enabled = false;
                lightDic[eLIGHTTYPE.WORLD].enabled = false;
                lightDic[eLIGHTTYPE.MINIMAP].enabled = false;
                break;
            case eSCENETYPE.ACTIONPARTSSET:        //ActionPartsSet
                lightDic[eLIGHTTYPE.CREATE_CORE].enabled = false;
                lightDic[eLIGHTTYPE.CREATE_PARTS].enabled = false;

                lightDic[eLIGHTTYPE.MYPAGE].enabled = true;
                lightDic[eLIGHTTYPE.WORLD].enabled = false;
                lightDic[eLIGHTTYPE.MINIMAP].enabled = false;
                break;
            case eSCENETYPE.WORLD:
                lightDic[eLIGHTTYPE.CREATE_CORE].enabled = false;
                lightDic[eLIGHTTYPE.CREATE_PARTS].enabled = false;

                lightDic[eLIGHTTYPE.MYPAGE].enabled = false;
                lightDic[eLIGHTTYPE.WORLD].enabled = true;
                lightDic[eLIGHTTYPE.MINIMAP].enabled = true;
                lightDic[eLIGHTTYPE.MINIMAP].intensity = 0.7f;
                lightDic[eLIGHTTYPE.MINIMAP].transform.localEulerAngles = new Vector3(90, 30, 0);
                break;
            case eSCENETYPE.WORLDMAP:
                lightDic[eLIGHTTYPE.MINIMAP].intensity = 0.8f;
                lightDic[eLIGHTTYPE.MINIMAP].transform.localEulerAngles = new Vector3(120, 30, 0);
                break;
            case eSCENETYPE.MYPAGE:
                lightDic[eLIGHTTYPE.CREATE_CORE].enabled = false;
                lightDic[eLIGHTTYPE.CREATE_PARTS].enabled = false;

                lightDic[eLIGHTTYPE.MYPAGE].enabled = true;
                lightDic[eLIGHTTYPE.WORLD].enabled = false;
                lightDic[eLIGHTTYPE.MINIMAP].enabled = false;
                break;
        }

    }

    //指定したライトをSetActiveのみ
    public void SimpleLight(eLIGHTTYPE type, bool on)
    {
        // Only toggles enabled; it is used, for example, to switch the LOADING light.
        lightDic[type].enabled = on;
    }

    //ワールド到着時に、ライトの角度を対象に向かって再セッティングする
    public void TeleportLight()
    {
        //ワールドの最初
        if (PlayerMobilmoManager.Instance.m_MobilmoObj != null)
        {
            // Moving from the origin by twice the player's offset places the light on the far side
            // of the player, on the line from the origin. For example, a player at (0,50,0) puts
            // the light at (0,100,0), facing back toward the player.
            Vector3 diffPos = PlayerMobilmoManager.Instance.m_MobilmoObj.transform.position - Vector3.zero;
            LightList[0].light.transform.position = Vector3.zero;
            LightList[0].light.transform.Translate(diffPos * 2, Space.World);
            LightList[0].light.transform.LookAt(PlayerMobilmoManager.Instance.m_MobilmoObj.transform);
            // Storing the new pose makes Update's later rotations start from this aimed position.
            defaultLightPosition = LightList[0].light.transform.position;
            defaultLightRot = LightList[0].light.transform.rotation;
        }
    }
}
