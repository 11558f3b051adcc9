/*
 * Holds the UI elements and values for one podium entry: rank, time, mobility and user names,
 * screenshot, mobility ID and user rank name. It has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 表彰台コンテンツごとの情報を保持
/// </summary>
public class MiniGameChampionsData : MonoBehaviour
{
    [SerializeField]
    public Text rankNum = null;          // ランキング順位のテキスト
    [SerializeField]
    public Text time = null;             // ~1位までの時間
    [SerializeField]
    public Text mobilityName = null;     // モビリティの名前
    [SerializeField]
    public Text userName = null;         // ユーザー名
    [SerializeField]
    public Image prizedImg = null;       // 入賞スクリーンショット

    [SerializeField]
    public int mobilityId = 0;           // モビリティID
    [SerializeField]
    public string userRank = null;       // ユーザーランク名
}
