/*
 * Sends HTTP requests through Unity's WWW class and reports each outcome through a success or an
 * error callback. A call enters Connect with an endpoint enum or a URL and may have its error
 * callback wrapped in a retry. ConnectInternal then builds the final URL and starts a WWWRequest
 * coroutine on this singleton, and the coroutine's ExecAction chooses which callback runs. The
 * class also disables and restores UI buttons through a shared static list, loads images into UI
 * Image components, and encrypts or decrypts strings with 256-bit Rijndael.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Linq;
using DefsJsonKey;

public class WWWManager : SingletonMonoBehaviour<WWWManager>
{
    /// <summary>
    /// Set only by the enum overload of Connect; retries and direct URL calls leave it unchanged.
    /// </summary>
    public static WWWConst.WWWLIST lastApi;
    /// <summary>
    /// Each of these strings must encode to exactly 32 UTF-8 bytes, because the cipher below uses a
    /// 256-bit key and a 256-bit block, and the IV length must equal the block size.
    /// </summary>
    private string sKy = "YOUR_32_BYTE_ENCRYPTION_KEY_HERE";
    private string sIV = "YOUR_32_BYTE_IV_PLACEHOLDER_HERE";
    /// <summary>
    /// Holds the buttons DisableInteractive turned off; it is static, so it stays shared until
    /// EnableInteractive clears it.
    /// </summary>
    private static List<GameObject> list = new List<GameObject>();



    private static WWWManager instance;


    public delegate void WWWSuccess(WWW www);

    public delegate void WWWError(WWW www);




    void Start()
    {

    }

    void Awake()
    {

    }


    /// <summary>
    /// api 呼出【GETAPI】と【POSTAPI】
    /// </summary>
    /// <param name="api"></param>
    /// <param name="postJsonData"></param>
    /// <param name="query"></param>
    /// <param name="header"></param>
    /// <param name="successAction"></param>
    /// <param name="errorAction"></param>
    /// <param name="checkCache"></param>
    /// <param name="autoReconnect"></param>
    public void Connect(WWWConst.WWWLIST api, WWWConst.WWWCONNECTTYPE connectType, byte[] postJsonData, Dictionary<string, string> query, Dictionary<string, string> header, WWWSuccess successAction = null, WWWError errorAction = null, bool checkCache = false, bool autoReconnect = false)
    {
        //最後に呼び出したAPIを記録
        lastApi = api;
        Connect(WWWConst.getWWWApi(api), connectType, postJsonData, query, header, successAction, errorAction, checkCache, autoReconnect);
    }

    /// <summary>
    /// URL 呼出【GETAPI】と【POSTAPI】
    /// </summary>
    /// <param name="url"></param>
    /// <param name="postJsonData"></param>
    /// <param name="query"></param>
    /// <param name="header"></param>
    /// <param name="successAction"></param>
    /// <param name="errorAction"></param>
    /// <param name="checkCache"></param>
    /// <param name="autoReconnect"></param>
    public void Connect(string url, WWWConst.WWWCONNECTTYPE connectType, byte[] postJsonData, Dictionary<string, string> query, Dictionary<string, string> header, WWWSuccess successAction = null, WWWError errorAction = null, bool checkCache = false, bool autoReconnect = false)
    {

        WWWError WWW_ERROR = null;

        // With autoReconnect the caller's errorAction is never invoked: each failure re-issues the
        // same request with autoReconnect still true, so retries continue until one attempt
        // succeeds.
        if (autoReconnect)
        {
            WWW_ERROR += (WWW www) => { //失敗時に再接続を行う

                //リトライ
                SingletonMonoBehaviour<WWWManager>.Instance.Connect(url, connectType, postJsonData, query, header, successAction, errorAction, checkCache, true);
            };
        }
        else {
            WWW_ERROR = errorAction;
        }
        ConnectInternal(url, connectType, postJsonData, query, header, successAction, WWW_ERROR);
    }


    /// <summary>
    /// 　URL 呼出【GETAPI】と【POSTAPI】内部
    /// </summary>
    /// <param name="url"></param>
    /// <param name="postJsonData"></param>
    /// <param name="query"></param>
    /// <param name="header"></param>
    /// <param name="successAction"></param>
    /// <param name="errorAction"></param>
    /// <param name="checkCache"></param>
    void ConnectInternal(string url, WWWConst.WWWCONNECTTYPE connectType, byte[] postJsonData, Dictionary<string, string> query, Dictionary<string, string> header, WWWSuccess successAction = null, WWWError errorAction = null, bool checkCache = false)
    {
        // For GET, the query becomes the URL suffix and header becomes the request headers. For
        // POST, the header values become extra path segments, and query is handed to WWWRequest as
        // postData, which is passed to WWW as its headers argument.
        string connectURL = url;
        if (connectType == WWWConst.WWWCONNECTTYPE.GET)
        {
            connectURL = CreateConnectURLForGet(url, query);
        }
        else
        {
            connectURL = CreateConnectURLForPost(url, header);
        }

        // Each call gets its own WWWRequest holding its URL, data and callbacks, and the coroutine
        // runs on this MonoBehaviour.
        WWWRequest request = new WWWRequest();

        if (connectType == WWWConst.WWWCONNECTTYPE.GET)
        {
            request.Setup(connectURL, null, null, header, successAction, errorAction);
            StartCoroutine(request.ConnectByGet(false));
        }
        else
        {
            request.Setup(connectURL, postJsonData, query, header, successAction, errorAction);
            StartCoroutine(request.ConnectByPost(false));
        }



    }

    /// <summary>
    /// Restarts an existing request's coroutine with isReconnect true, reusing its stored URL and
    /// data.
    /// </summary>
    void Reconnect(WWWRequest request, WWWConst.WWWCONNECTTYPE connectType)
    {
        if (connectType == WWWConst.WWWCONNECTTYPE.GET)
        {
            StartCoroutine(request.ConnectByGet(true));
        }
        else
        {
            StartCoroutine(request.ConnectByPost(true));
        }
    }






    /// <summary>
    /// Starts from the root of go, so every active Button in the whole hierarchy is considered;
    /// buttons that are already non-interactable or tagged PopupError are skipped, so
    /// EnableInteractive later restores exactly the ones this method turned off.
    /// </summary>
    void DisableInteractive(GameObject go)
    {
        Transform[] allChilrens = go.transform.root.GetComponentsInChildren<Transform>();

        foreach (Transform child in allChilrens) {

            if (child.gameObject.GetComponent<UnityEngine.UI.Button>() != null && child.tag != "PopupError") {

                if (child.gameObject.GetComponent<UnityEngine.UI.Button>().interactable) {

                    child.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;

                    list.Add(child.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// The result depends only on the null-or-empty check, not on the parsed dictionary, so any
    /// non-empty body counts as a response.
    /// </summary>
    public bool CheckResponse(string www)
    {
        if (www != null && www != string.Empty)
        {
            var deserialized = MiniJSON.Json.Deserialize(www) as Dictionary<string, object>;

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Re-enables every recorded button and empties the list, so a second call does nothing.
    /// </summary>
    public void EnableInteractive()
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].GetComponent<UnityEngine.UI.Button>().interactable = true;
        }

        list.Clear();
    }


    /// <summary>
    /// Run with StartCoroutine: it downloads getImageURL() plus the trimmed path and sets the
    /// sprite of go's Image component; after a download error or when no texture arrives, the Image
    /// is left unchanged.
    /// </summary>
    public IEnumerator LoadImage(GameObject go, string imagePath, Rect rect = new Rect(), Vector2 pivot = new Vector2())
    {

        var imageURL = WWWConst.getImageURL() + imagePath.Trim();

        Debug.Log("Image url: " + imageURL);

        var request = new WWW(imageURL);

        yield return request;

        if (request.error == null && request.texture != null)
        {
			var texture = request.texture;
			// The default arguments act as sentinels: an empty Rect selects the whole texture, so
			// a 256 by 128 texture gives Rect(0, 0, 256, 128), and a zero pivot is the bottom-left
			// corner; passing Rect(0, 0, 0, 0) has the same effect as omitting it.
			var rects = (rect == new Rect()) ? new Rect(0, 0, texture.width, texture.height) : rect;
			var pivots = (pivot == new Vector2()) ? Vector2.zero : pivot;

            var sprite = new Sprite();

			sprite = Sprite.Create(texture, rects, pivots);

			go.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
        }

        yield return new WaitForFixedUpdate();
    }



    /// <summary>
    /// Text is appended directly to url, so url must already end the way the WWW_API paths do, with
    /// "/" or "?".
    /// </summary>
    public string CreateConnectURLForGet(string url, Dictionary<string, string> query)
    {

        string myQuery = string.Empty;

		// With two or more entries, each pair is written as key=value plus "&" unless the inner
		// index equals Keys.Count - 1. For {a:1, b:2} with comma-free keys that index is always 0,
		// so the result is "a=1&b=2&".
		if (query != null && query.Count > 1) {

            foreach (string key in query.Keys)
            {
                string[] connectQuery = key.Split(new string[] { "," }, StringSplitOptions.None);

                for (int i = 0; i < connectQuery.Length; i++)
                {
                    if (i == query.Keys.Count - 1)
                    {
					    myQuery += key + "=" + query[key].ToString();
                    }
                    else
                    {
                        myQuery += key + "=" + query[key].ToString() + "&";
                    }
                }
            }

        }


		// With exactly one entry only its value is appended, without the key, so {id:"5"} on
		// "notice/detail/" gives "notice/detail/5"; a null or empty query leaves url unchanged.
		if (query != null && query.Count == 1) {

			foreach (string key in query.Keys)
			{


				myQuery += query[key].ToString();


			}

		}

        return url + myQuery;

    }

    /// <summary>
    /// Appends "/" plus the value once per comma-separated piece of each key: {token:"abc"} adds
    /// "/abc", and the key "a,b" with value "x" adds "/x/x".
    /// </summary>
    public string CreateConnectURLForPost(string url, Dictionary<string, string> query)
	{
		string myQuery = string.Empty;

		if (query != null)
		{
			foreach (string key in query.Keys)
			{
				string[] connectQuery = key.Split(new string[] { "," }, StringSplitOptions.None);

				for (int i = 0; i < connectQuery.Length; i++)
				{
					myQuery += "/" + query[key].ToString();
				}
			}
		}

        return url + myQuery; 
	}

	/// <summary>
	/// Encrypt and Descrypt both use this instance's key and IV, so text only decrypts with the
	/// same pair it was encrypted with.
	/// </summary>
	public string Encrypt(string inputString) {

		return EncryptRJ256( sKy, sIV, inputString );
	}

	public string Descrypt(string inputString) {

		return DecryptRJ256( sKy, sIV, inputString );
	}

	private string EncryptRJ256(string prm_key, string prm_iv, string prm_text_to_encrypt)
	{
		string sToEncrypt = prm_text_to_encrypt;

		RijndaelManaged myRijndael = new RijndaelManaged();
		// Zero padding fills the last 32-byte block with zero bytes and records no pad length,
		// which is why DecryptRJ256 trims trailing '\0' characters.
		myRijndael.Padding = PaddingMode.Zeros;
		myRijndael.Mode = CipherMode.CBC;
		myRijndael.KeySize = 256;
		myRijndael.BlockSize = 256;

		byte[] encrypted, toEncrypt;
		byte[] key = new byte[0];
		byte[] IV = new byte[0];

		key = System.Text.Encoding.UTF8.GetBytes(prm_key);
		IV = System.Text.Encoding.UTF8.GetBytes(prm_iv);


		ICryptoTransform encryptor = myRijndael.CreateEncryptor(key, IV);

		MemoryStream msEncrypt = new MemoryStream();
		CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);
		toEncrypt = System.Text.Encoding.UTF8.GetBytes( sToEncrypt );

		csEncrypt.Write( toEncrypt, 0, toEncrypt.Length );
		csEncrypt.FlushFinalBlock();

		encrypted = msEncrypt.ToArray();

		// A 5-byte UTF-8 input is padded with 27 zero bytes to one 32-byte block, and those 32
		// ciphertext bytes become 44 Base64 characters.
		return System.Convert.ToBase64String( encrypted );   // Base64
	}

	public string DecryptRJ256( string prm_key, string prm_iv, string prm_text_to_decrypt )
	{
		string sEncryptedString = prm_text_to_decrypt;

		RijndaelManaged myRijndael = new RijndaelManaged();
		myRijndael.Padding = PaddingMode.Zeros;
		myRijndael.Mode = CipherMode.CBC;
		myRijndael.KeySize = 256;
		myRijndael.BlockSize = 256;

		byte[] key = new byte[0];
		byte[] IV = new byte[0];

		key = System.Text.Encoding.UTF8.GetBytes(prm_key);
		IV = System.Text.Encoding.UTF8.GetBytes(prm_iv);

		ICryptoTransform decryptor = myRijndael.CreateDecryptor( key, IV );

		byte[] encrypted = Convert.FromBase64String( sEncryptedString );   // Base64
		// With zero padding the plaintext is as long as the ciphertext, so a buffer of
		// encrypted.Length bytes holds it; input that is not Base64 makes FromBase64String throw
		// FormatException.
		byte[] toEncryptArray = new byte[encrypted.Length];
		MemoryStream msDecrypt = new MemoryStream( encrypted );
		CryptoStream csDecrypt = new CryptoStream( msDecrypt, decryptor, CryptoStreamMode.Read );
		int readLength = csDecrypt.Read(toEncryptArray, 0, toEncryptArray.Length);

		// Trimming removes the padding, and with it any '\0' characters the original text ended
		// with.
		return System.Text.Encoding.UTF8.GetString( toEncryptArray, 0, readLength ).TrimEnd('\0');
	}
}


/// <summary>
/// Carries one request's URL, body, headers and callbacks from Setup to its connect coroutine;
/// isDone becomes true only after a response without an error.
/// </summary>
public class WWWRequest
{
    public WWW www;
    public bool isDone;

    string url;
    WWWManager.WWWSuccess successAction;
    WWWManager.WWWError errorAction;
    WWWForm form;

    bool isReconnect;
    Dictionary<string, string> postData;
    Dictionary<string, string> getData;
    byte[] jsonData;

    static List<GameObject> list = new List<GameObject>();

    public WWWRequest()
    {
    }

    /// <summary>
    /// ConnectByGet passes _getData, and ConnectByPost passes _postData, as the headers argument of
    /// WWW, while _jsonData is the POST body.
    /// </summary>
    public void Setup(string _url, byte[] _jsonData, Dictionary<string, string> _postData, Dictionary<string, string> _getData, WWWManager.WWWSuccess _successAction, WWWManager.WWWError _errorAction)
    {
        url = _url;
        postData = _postData;
        jsonData = _jsonData;

        getData = _getData;
        successAction = _successAction;
        errorAction = _errorAction;
    }

    public IEnumerator ConnectByGet(bool _isReconnect = false)
    {
        isReconnect = _isReconnect;

        www = new WWW(url, null, getData);
        yield return www;

        ExecAction();
        yield return 0;
    }

    public IEnumerator ConnectByPost(bool _isReconnect = false)
    {
        isReconnect = _isReconnect;

        // If postData and jsonData are both null, no request is sent and neither callback runs.
        if (postData != null || jsonData != null)
        {
            www = new WWW(url, jsonData, postData);
            yield return www;

            ExecAction();
            yield return 0;
        }
    }


    public void ExecAction()
    {
        // On an error the URL and the error are logged, then errorAction runs, which in
        // autoReconnect mode is the retry handler built in Connect.
        if (www.error != null)
        {
            Debug.Log("WWW Error => " + www.url + " " + www.error);
            if (errorAction != null)
            {
                errorAction(www);
            }
        }
        else
        {
            isDone = true;

            if (isReconnect)
            {
                SingletonMonoBehaviour<WWWManager>.Instance.EnableInteractive();
            }

            // A response with no error but an empty body calls neither callback, because
            // CheckResponse returns false for it.
            if (SingletonMonoBehaviour<WWWManager>.Instance.CheckResponse(www.text))
            {
                if (successAction != null)
                {
                    successAction(www);
                }
            }
        }
    }
}
