/*
 * Shows the build version by loading the text asset Text/Version from Resources in Start and
 * writing it, prefixed with "VERSION : ", into the Text component that RequireComponent keeps on
 * this object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// バージョン
/// </summary>
[RequireComponent(typeof(Text))]
public class VersionNotation : MonoBehaviour {
    TextAsset m_VersionTextAsset;
    Text m_Version;

    void Start() {
        this._LoadVersionNumber();
        this._UpdateVersion();
    }

    /// <summary>
    /// バージョンファイルを読み込む
    /// </summary>
    void _LoadVersionNumber() {
        m_VersionTextAsset = Resources.Load( "Text/Version" ) as TextAsset;
    }

    /// <summary>
    /// バージョンを更新する
    /// </summary>
    void _UpdateVersion() {
        m_Version = this.GetComponent( typeof( Text ) ) as Text;
        m_Version.text = "VERSION : " + m_VersionTextAsset.text;
    }

}
