/*
 * Loads three spreadsheet assets and builds, for each country code, a dictionary of localized text
 * with font, size, kerning and line spacing. It picks the current country from the OS language and
 * serves lookups for that country. Start must read the sheets, set the default country and build
 * the items, in that order. Until then, GetLocalizeTextContents returns null. Changing the
 * language pushes the update to every UILocalizer found in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

// Localize Text内容の詳細。
// （TextMesh Proで手動設定したものはシーン読み込み毎にリセットされてしまうので、スクリプトで上書きするように。）
[System.Serializable]
public class LocalizeTextContents
{
	/// <summary>
	/// Filled from a setup row: index 0 is the font name, 1 the size, 2 the kerning and 3 the line
	/// spacing.
	/// </summary>
	public string Font;
	public int Size;
	public float Kerning;
	public float Linespacing;
	public string Content;
}

// 一言語分の辞書内容
[System.Serializable]
public class LocalizeItem
{
	public Localization.CountryCodeKey Key;
	/// <summary>
	/// Holds one entry per row of the language sheet.
	/// </summary>
	public Dictionary<Localization.LocalizeKey, LocalizeTextContents> Item;


}

public class LocalizeManager : SingletonMonoBehaviour<LocalizeManager>
{
	public DefaultCode DefaultSheet;
	public CountryCode CountrySheet;
	public Language LanguageSheet;

	[HideInInspector]
	public int UnusedKernig;
	/// <summary>
	/// Set to 0 for Japanese and 1 for every other system language.
	/// </summary>
	public int LanguageNo;

	// デフォルト表示言語。「現在地」の国コードとの長。
	private Localization.CountryCodeKey m_DefaultCountryCode;
	[SerializeField]
	private Localization.CountryCodeKey m_CurrentCountryKey;

	public Font[] Fonts;

	private List<DefaultCodeData> m_DefaultCodeSheetData;
	private List<CountryCodeData> m_CountryCodeSheetData;
	private List<LanguageData>    m_LanguageSheetData;

	// デフォルト表示言語.csvの内容を読み込んだもの
	private List<LocalizeItem> m_LocalizeTextList;

	// シーン起動直後に呼ばれる。
	private void Start()
	{
		// csvデータの読み込み
		_ReadLanguageSheet();

		// OSの言語設定からデフォルトの言語コードを設定する。
		_SetDefaultCountryCode();

		// シート読み込み結果からCountryCode別に文字列一覧を作る
		_ToLocalizeItem();
	}

	public Localization.CountryCodeKey GetCurrentLanguage()
	{
		return m_CurrentCountryKey;
	}

	// Localize Text 情報の取得。
	public LocalizeTextContents GetLocalizeTextContents(Localization.LocalizeKey key)
	{
        if(m_LocalizeTextList == null)
        {
            return null;
        }

		// Searches all countries in order. The first item matching both the current country and
		// the key wins. If neither matches, it logs an error and returns null.
		for(int i = m_LocalizeTextList.Count, n = 0; n < i; n++)
		{
			LocalizeTextContents ltc;
			if(m_CurrentCountryKey == m_LocalizeTextList[n].Key && m_LocalizeTextList[n].Item.TryGetValue(key, out ltc))
			{
				return ltc;
			}
		}

		Debug.LogError("Cannnot find key " + key);

		return null;
	}


	/// <summary>
	/// Maps a font name from the setup data to a slot in Fonts, so Fonts needs at least six
	/// entries. Any other name falls back to the built-in Arial font.
	/// </summary>
	public Font GetTextFont(string name)
	{
		switch(name)
		{
		case "VDS_Bold_Italic_New":
			return Fonts[0];
		case "VDS_Bold_New":
			return Fonts[1];
		case "VDS_Italic_New":
			return Fonts[2];
		case "VDS_New":
			return Fonts[3];
		case "VDS_Thin":
			return Fonts[4];
		case "VDS_Thin_Ita":
			return Fonts[5];
		default:
			return Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
		}
	}

	// 言語変更。
	public void ChangeCurrentCountryCode(Localization.CountryCodeKey key)
	{
		this.m_CurrentCountryKey = key;
		this.NotifyLanguageChanged();
	}
	
	// 全てのUILocalizerを更新する場合に呼び出す。
	public void NotifyLanguageChanged()
	{
		// FindObjectsOfType returns only active objects, so inactive UILocalizers are not reached
		// by this call.
		UILocalizer[] uxTextSetters = GameObject.FindObjectsOfType<UILocalizer>();

		for(int i = 0; i < uxTextSetters.Length; i++)
		{
			uxTextSetters[i].Apply();
		}
	}
	
	// csvデータの読み込み
	private void _ReadLanguageSheet()
	{
		this.m_DefaultCodeSheetData = new List<DefaultCodeData>();
        // Each sheet's dataArray is copied into a list, so all three sheet fields must be assigned
        // before Start.
        DefaultCodeData[] dc = DefaultSheet.dataArray;

        for(int i = 0; i < dc.Length; i++)
		{
			this.m_DefaultCodeSheetData.Add(dc[i]);
		}
		
		this.m_CountryCodeSheetData = new List<CountryCodeData>();
        CountryCodeData[] cc = CountrySheet.dataArray;

        for(int i = 0; i < cc.Length; i++)
		{
			this.m_CountryCodeSheetData.Add(cc[i]);
		}

		this.m_LanguageSheetData = new List<LanguageData>();
        LanguageData[] ld = LanguageSheet.dataArray;

        for (int i = 0; i < ld.Length; i++)
		{
			this.m_LanguageSheetData.Add(ld[i]);
		}
	}

	// OSの言語設定から、デフォルトの言語を設定する。
	private void _SetDefaultCountryCode()
	{
		switch(Application.systemLanguage)
		{
			// 日本語
		case SystemLanguage.Japanese:
			this.m_DefaultCountryCode = Localization.CountryCodeKey.Jp;
            this.LanguageNo = 0;
            break;

			// 英語
		case SystemLanguage.English:
			this.m_DefaultCountryCode = Localization.CountryCodeKey.Us;
            this.LanguageNo = 1;
            break;

		// Any system language other than Japanese or English falls back to the Us code.
		default:
			// 設定されていない言語の場合は仮でアメリカにしておく。
			this.m_DefaultCountryCode = Localization.CountryCodeKey.Us;
                this.LanguageNo = 1;
                break;
		}

		// 読み込んだ時点では「現在地」をデフォルトのものにしておく。
		this.m_CurrentCountryKey = this.m_DefaultCountryCode;
	}

	// 読み込んだデフォルト表示言語.csvの内容を、アプリが直接利用できる形式に変換する。
	private void _ToLocalizeItem()
	{
		// Builds one LocalizeItem per country row, each with one entry per language row. For
		// example, 2 countries and 300 rows give 600 entries. Enum.Parse throws if a sheet key is
		// not an enum name, and Add throws on a duplicate key.
		int countryCount  = this.m_CountryCodeSheetData.Count;
		int languageCount = this.m_LanguageSheetData.Count;

		this.m_LocalizeTextList = new List<LocalizeItem>();

		for(int i = 0; i < countryCount; i++)
		{
			LocalizeItem item = new LocalizeItem();
			item.Key   = (Localization.CountryCodeKey)System.Enum.Parse(typeof(Localization.CountryCodeKey), this.m_CountryCodeSheetData[i].Key);
			item.Item  = new Dictionary<Localization.LocalizeKey, LocalizeTextContents>();

			for(int l = 0; l < languageCount; l++)
			{
				Localization.LocalizeKey key = (Localization.LocalizeKey)System.Enum.Parse(typeof(Localization.LocalizeKey), this.m_LanguageSheetData[l].Key);

				LocalizeTextContents ltc = new LocalizeTextContents();

				string[] setupValues = this._GetSetupData(item.Key, l, this.m_LanguageSheetData[l].Setupjp.Length);
				string content = this._GetTextData(item.Key, l);

				ltc.Font = setupValues[0];
				// The setup row needs at least four values. int.Parse and float.Parse throw on
				// text that is not a number.
				ltc.Size = int.Parse(setupValues[1]);
				ltc.Kerning = float.Parse(setupValues[2]);
				ltc.Linespacing = float.Parse(setupValues[3]);
				ltc.Content = content;

				item.Item.Add(key, ltc);
			}

			this.m_LocalizeTextList.Add(item);
		}
	}

	// 国コードごとにセットアップデータを取得する。
	private string[] _GetSetupData(Localization.CountryCodeKey key, int index, int setupLen)
	{
		string[] setup = new string[setupLen];
		
		// Jp reads the Setupjp column. Us and every other code read Setupus.
		switch(key)
		{
		case Localization.CountryCodeKey.Jp:
			setup = this.m_LanguageSheetData[index].Setupjp;
			break;

		case Localization.CountryCodeKey.Us:
			setup = this.m_LanguageSheetData[index].Setupus;
			break;

		default:
			// 設定されていない言語の場合は仮でアメリカにしておく。
			return this.m_LanguageSheetData[index].Setupus;
		}
		
		return setup;
	}
	
	// 国コードごとにテキストデータを取得する。
	private string _GetTextData(Localization.CountryCodeKey key, int index)
	{
		string text = string.Empty;
		// Jp reads the Jp text column. Us and every other code read the Us column.
		switch(key)
		{
		case Localization.CountryCodeKey.Jp:
			text = this.m_LanguageSheetData[index].Jp;
			break;

		case Localization.CountryCodeKey.Us:
			text = this.m_LanguageSheetData[index].Us;
			break;
			
		default:
			// 設定されていない言語の場合は仮でアメリカにしておく。
			return this.m_LanguageSheetData[index].Us;
		}
		
		return text;
	}

}
