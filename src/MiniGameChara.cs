/*
 * Inspector data for one mini-game: its type, localized caption and lead keys, and the positions
 * used when the challenge begins. It has no behaviour, and Start is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Localization;

using DG.Tweening;

public class MiniGameChara : MonoBehaviour
{

    [Serializable]
    public class LocalizeString : EnumString<LocalizeKey> { };

    public MINIGAME MiniGameType;           //ミニゲーム種類

    public LocalizeString CaptionKey = new LocalizeString();   // 説明文

    public LocalizeString LeadKey = new LocalizeString(); // リード文

    public Vector3 GameStartPos = new Vector3(0,0,0);       //初期位置(挑戦する場面で使用)

    public Transform GameStartobj;//ミニゲーム開始時の本体位置

    public List<Vector3> tagetPos;//ミニゲーム開始時のmobilmo位置


    // Use this for initialization
    void Start ()
    {
	}
}
