/*
 * Keeps a list of teleporter points on a planet, turns each to face outward from its center, and
 * moves the player mobilmo to a chosen point while updating map, camera and next area.
 */
using UnityEngine;
using DG.Tweening;

public class TeleportManager : SingletonMonoBehaviour<TeleportManager>
{
    public Transform[] Teleporters;
    public bool IsMove;
    
	void Start () 
    {
        foreach(Transform pos in Teleporters)
        {
            pos.up = (pos.position - SingletonMonoBehaviour<WorldManager>.Instance.m_Planet.position).normalized;
        }
    }
    
    public Vector3 GroundHeightOf(int index)
    {
        // The target lies 6 units out from the teleporter along the direction from the planet
        // center.
        float flyHeight = 6f;

        return  flyHeight * SingletonMonoBehaviour<WorldManager>.Instance.DirectionFromPlanetCenter(Teleporters[index].position) + Teleporters[index].position;
        
    }
    
    public void Move(int index)
    {
        SingletonMonoBehaviour<WorldMapManager>.Instance.SetAreaPoint(SingletonMonoBehaviour<WorldManager>.Instance.NowArea);
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.m_vSavePos = SingletonMonoBehaviour<TeleportManager>.Instance.GroundHeightOf(index);
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.RespornSavePosition();
        SingletonMonoBehaviour<PlayerMobilmoManager>.Instance.ReCreating();
        SingletonMonoBehaviour<CameraManager>.Instance.CameraJointing(false);
        // Area values are offset by one: index 0 selects the eAREATYPE whose value is 1.
        SingletonMonoBehaviour<WorldManager>.Instance.NextArea = (eAREATYPE)System.Enum.ToObject(typeof(eAREATYPE),index + 1);
        IsMove = false;
    }
}
