using System.Collections;
using UnityEngine;

public class SceneFadeManager : SingletonMonoBehaviour<SceneFadeManager>
{
	// Texture 描 　画クラス
	private Texture2D m_Texture;

	// フェード切り替えプロパティ
	public bool Active = true;

	// フェード動作中フラグ
	// 二重フェードを防止するのに使用
	public bool IsFading = false;
	
	// シーケンス
	private string m_Sequence  = null;
	
	// From alpha値
	private Color m_FromColor;

	// To alpha値
	private Color m_ToColor;

	// 現在の alpha値
	private Color m_NowColor;
	
	// フェードで掛ける秒数
	private float m_fTime;

	// フェード終了時のデリゲート
	public delegate void OnComplete();
	private OnComplete m_CompleteAction;


	/// <summary>
	/// FadeIn 开始
	/// </summary>
	/// <param name="time">Time.</param>
	/// <param name="color">Color.</param>
	public void FadeIn(float time, Color color, OnComplete action)
	{
		m_CompleteAction = action;
		// Both ends share the colour and only alpha differs, so fade in goes from opaque to clear.
		m_ToColor = m_FromColor = color;
		m_ToColor.a = 0;
		m_fTime = time;

		// When fading is switched off, a zero time makes the coroutine skip its loop and jump
		// straight to the end colour.
		if (!Active)
		{
			m_fTime = 0;
		}
		_StartSequence("_FadeUpdate");
	}

	/// <summary>
	/// FadeOut开始
	/// </summary>
	/// <param name="time">Time.</param>
	/// <param name="color">Color.</param>
	public void FadeOut(float time, Color color, OnComplete action)
	{
		m_CompleteAction = action;
		// Fade out runs the other way, from clear to the opaque colour.
		m_ToColor = m_FromColor = color;
		m_FromColor.a = 0;
		m_fTime = time;

		if (!Active)
		{
			m_fTime = 0;
		}

		_StartSequence("_FadeUpdate");
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		// 指定した色で単色テクスチャを作成
		m_Texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		// A white pixel lets GUI.color tint the whole screen to any fade colour.
		m_Texture.SetPixel(0, 0, Color.white);
		m_Texture.Apply();
	}

	/// <summary>
	/// Called by the GUI
	/// </summary>
	private void OnGUI()
	{
		// フェードしない場合
		if (m_NowColor.a == 0)
		{
			// At zero alpha nothing is drawn, which is both the starting state and the state after
			// a fade in.
			return;
		}

		GUI.color = m_NowColor;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), m_Texture);
	}

	/// <summary>
	/// シーケンス開始
	/// </summary>
	/// <param name="name">関数名</param>
	private void _StartSequence(string name)
	{
		// 既にシーケンスが動いている場合は止める
		if (m_Sequence != null)
		{
			// Stopping the old coroutine first means a new fade replaces one in progress, and the
			// replaced fade never calls its callback.
			StopCoroutine(m_Sequence);
			m_Sequence = null;
		}

		m_Sequence = name;
		StartCoroutine(m_Sequence);
	}

	/// <summary>
	/// フェード更新
	/// </summary>
	private IEnumerator _FadeUpdate()
	{
		float time = 0;

		// A zero or negative time skips the loop, so the division below never divides by zero.
		while ((0 < m_fTime) && (time < m_fTime))
		{
			time += Time.deltaTime;
			// The last step can push time/m_fTime past 1; Lerp clamps it, and the line after the
			// loop sets the exact end colour.
			m_NowColor = Color.Lerp(m_FromColor, m_ToColor, time / m_fTime);

			yield return 0;
		}
		
		m_NowColor = m_ToColor;
		IsFading = false;
		// Called with no null check, so every fade needs a callback.
		m_CompleteAction();
	}
}
