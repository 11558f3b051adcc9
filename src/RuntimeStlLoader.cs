/* ----- using -----*/
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System.Diagnostics;



/* ----- class -----*/
/// <summary>
/// Runtime stl loader.
/// ランタイムでstlロード処理
/// 
/// ----- 概要 -----
/// Runtimeでstlを読み込むためのクラス
/// バイナリ形式とテキスト形式の両方に対応している
/// DLLとして機能する
/// 
/// ----- 使用方法 -----
/// [steop 1] StlをAssets/Resources/StlのフォルダにStlファイルを保存する
/// [step 2] RuntimeStlLoader.loadStlToScene()を呼ぶだけ
/// </summary>
public sealed class RuntimeStlLoader : MonoBehaviour
{
    /* ----- inner class -----*/
    private enum EN_STL_FILE_FORMAT
    {
        /// <summary>
        /// TEXT and BINARY come from a positive match on the file's first line. UNKNOWN covers both
        /// an unreadable file and a first line with neither marker, and the callers still try
        /// UNKNOWN as binary.
        /// </summary>
        TEXT = 0,
        BINARY,
        UNKNOWN
    };

    /// <summary>
    /// States of the text parser, in the order an ASCII STL lists its keywords. Each value also
    /// indexes its pattern in m_text_regex_ptn, so SOLID uses pattern 0 and END_FACET uses pattern
    /// 5. VERTEX consumes all three vertex lines of a facet in one step, and reading stops when
    /// endsolid is seen in FACET_NORMAL state.
    /// </summary>
    private enum EN_TEXT_READ_STATE
    {
        SOLID = 0,
        FACET_NORMAL,
        OUTER_LOOP,
        VERTEX,
        END_LOOP,
        END_FACET,
        END_SOLID
    };

    /// <summary>
    /// downloadStl calls this with the parent object once every mesh has been placed under it. It
    /// is not called when the download or the parsing fails.
    /// </summary>
    public delegate void OnCompleteLoadUrl(GameObject obj);
    /* ----- public param -----*/
    //mesh制限
    public int m_vetex_limit = 65534;



    /* ----- private param -----*/
    //stlファイル形式
    private List<Mesh> m_tmp_meshes = new List<Mesh>();
    /// <summary>
    /// Set by Awake, so getInstance returns null until a component has awakened. With several
    /// components in the scene, the one that awakened last is returned.
    /// </summary>
    private static RuntimeStlLoader m_instance = null;
    /// <summary>
    /// Checked by both binary readers before each triangle is stored. While it is true every
    /// triangle is kept; a false value drops one triangle and sets the flag back to true.
    /// </summary>
    private bool m_is_read = true;

    //テキスト形式用
    private string[] m_text_regex_ptn = { @"^(\s*)solid.*",
                     @"^(\s*)facet(\s*)normal(\s)(\S*)(\s)(\S*)(\s)(\S*)",
                     @"^(\s*)outer(\s*)loop",
                     @"^(\s*)vertex(\s*)(\S*)(\s*)(\S*)(\s*)(\S*)",
                     @"^(\s*)endloop",
                     @"^(\s*)endfacet",
                     @"^(\s*)endsolid.*"
    };
    /* ----- function -----*/
    //インスタンス取得
    private void Awake()
    {
        // Registers this component as the shared instance that getInstance returns.
        m_instance = this;
    }

    /// <summary>
    /// Gets the instance.
    /// Get attached script instances.
    /// インスタンス取得
    /// アタッチされているscriptのインスタンスを取得する
    /// </summary>
    /// <returns>The instance.インスタンス・</returns>
    public static RuntimeStlLoader getInstance()
    {
        // May be null when called before any RuntimeStlLoader has run Awake.
        return m_instance;
    }

    /// <summary>
    /// load stl and daw to scene
    /// </summary>
    /// <returns>The stl to scene.</returns>
    /// <param name="file_path">File path.</param>
    /// <param name="prefab">Prefab.</param>
    /// <param name="parent">Parent.</param>
    public GameObject loadStlToScene(string file_path, GameObject prefab, GameObject parent)
    {
        // The web player targets are rejected first because loading goes through File and
        // StreamReader on the local file system.
        switch (Application.platform)
        {
            case RuntimePlatform.OSXWebPlayer:
            case RuntimePlatform.WindowsWebPlayer:
                UnityEngine.Debug.LogError("WebPlayer is not support");
                return null;
            default:
                break;
        }

        //Parent被りのprefab開始
        if (prefab == null)
        {
            // Every instantiated part takes its MeshFilter from the prefab, so nothing is loaded
            // without one.
            UnityEngine.Debug.LogError("Parent prefab is enpty");
            return null;
        }

        //ファイル読み込み
        if (file_path == null || file_path == string.Empty)
        {
            UnityEngine.Debug.LogError("Stl load path is enpty");
            return null;
        }
        // The existence check gives a clear log entry before any reader is opened.
        // analyzeStlFormat also catches FileNotFoundException if the file disappears in between.
        if (!File.Exists(file_path))
        {
            UnityEngine.Debug.LogError("filepath is invalid :" + file_path);
            return null;
        }

        List<Mesh> mesh_list;
        // Format detection reads the first line: "solid" anywhere in it means text unless the
        // file has a binary file's size, "STL binary" means binary.
        EN_STL_FILE_FORMAT analyze_format = analyzeStlFormat(file_path);
        switch (analyze_format)
        {
            // Binary files are parsed into a list of meshes. A null result means the parser caught
            // an exception and has already logged it.
            case EN_STL_FILE_FORMAT.BINARY:
                mesh_list = loadMeshFromBin(file_path);
                if (mesh_list == null)
                {
                    UnityEngine.Debug.LogError("No meshes");
                    return null;
                }
                break;

            // Text files go through the line-by-line state machine in loadMeshFromText. It returns
            // null on the first line that breaks the expected keyword order.
            case EN_STL_FILE_FORMAT.TEXT:
                mesh_list = loadMeshFromText(file_path);
                if (mesh_list == null)
                {
                    UnityEngine.Debug.LogError("No meshes");
                    return null;
                }
                break;

            // A first line with no marker is still parsed as binary. If the bytes are shorter than
            // the triangle count needs, the read runs out and loadMeshFromBin returns null, which
            // is reported here.
            case EN_STL_FILE_FORMAT.UNKNOWN:
                mesh_list = loadMeshFromBin(file_path); //エンコードの組み合わせによりテキスト形式と認識されないため
                if (mesh_list == null)
                {
                    UnityEngine.Debug.LogError("Please stl format file");
                    return null;
                }
                break;

            default:
                UnityEngine.Debug.LogError("Please stl format file");
                return null;
        }


        // Without a parent, the parts are grouped under a bare object from instanciateEmpty, and
        // that object is what this method returns.
        if (parent == null)
        {
            UnityEngine.Debug.Log("Parent GameObject is enpty");
            parent = instanciateEmpty();
        }

        // Each chunk of vertices becomes its own prefab copy, named StlPrefab0, StlPrefab1 and so
        // on, under parent. An empty list creates no children but still returns parent.
        for (int i = 0; i < mesh_list.Count; i++)
        {
            GameObject targetObject = Instantiate(prefab);
            targetObject.name = "StlPrefab" + i;
            targetObject.transform.parent = parent.transform;
            // The prefab must carry a MeshFilter. GetComponent returns null otherwise, and the
            // assignment below then throws.
            MeshFilter targetMesh = targetObject.GetComponent<MeshFilter>();
            targetMesh.mesh = mesh_list[i];

            // UVs are a planar projection of the positions onto the X-Z plane. A vertex at (2, 5,
            // -1) gets uv (2, -1), so texture scale follows model units.
            Vector3[] v3 = targetMesh.mesh.vertices;
            Vector2[] v2 = new Vector2[v3.Length];
            for (int j = 0; j < v2.Length; ++j)
            {
                v2[j] = new Vector2(v3[j].x, v3[j].z);
            }
            targetMesh.mesh.uv = v2;
        }
        // mesh_list is the same object as m_tmp_meshes, so clearing it here empties the shared
        // list before the next load appends to it. The meshes themselves stay referenced by their
        // MeshFilters.
        mesh_list.Clear();
        // This runs only after every mesh is attached to a scene object, so the parsed meshes are
        // still referenced and are not unloaded as unused.
        Resources.UnloadUnusedAssets();
        GC.Collect();
        return parent;
    }

    /// <summary>
    /// Instanciates the empty.
    /// Wwaste Prefab object to faster display speed.
    /// 展開速度を早くするためのゴミprefabオブジェクト
    /// </summary>
    public GameObject instanciateEmpty()
    {
        // A primitive cube is stripped of its MeshFilter, Collider and Renderer, leaving an object
        // with a Transform to serve as a parent. Destroy takes effect at the end of the frame, so
        // the components still exist right after this returns.
        GameObject targetObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
        targetObject.name = "STLobject";
        MeshFilter targetMesh = targetObject.GetComponent<MeshFilter>();
        GameObject.Destroy(targetMesh);
        GameObject.Destroy(targetObject.GetComponent<Collider>());
        GameObject.Destroy(targetObject.GetComponent<Renderer>());

        return targetObject;
    }

    /// <summary>
    /// Gets the platform path.
    /// Get save path of each platform.
    /// 各プラットフォームの保存パスを取得する
    /// </summary>
    /// <returns>プラットフォーム毎のパス.</returns>
    public string getPlatformPath()
    {
        // Returns a folder path ending in a slash for the OS X editor, the iPhone player and the
        // Windows editor. Every other platform gets an empty string, so joining it with a file
        // name gives a bare relative name.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return Application.dataPath + "/Raw/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Application.persistentDataPath + "/";
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return Application.dataPath + "/";
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
            return Application.dataPath;
        }
        else
        {
            return string.Empty;
        }
    }


    /* ----- private function -----*/
    private EN_STL_FILE_FORMAT analyzeStlFormat(string file_name)
    {
        // Null or empty names are reported as UNKNOWN rather than throwing, and loadStlToScene
        // then falls back to the binary parser.
        if ((file_name == null) || (file_name == string.Empty))
        {
            UnityEngine.Debug.LogError("filename is empty");
            return EN_STL_FILE_FORMAT.UNKNOWN;
        }

        //ファイルを読み込んで形式を判定する
        string read_line = string.Empty; // テキストを一行ずつ読み込む
        StreamReader reader = null;
        try
        {
            // Only the first line is read, decoded with the platform's default encoding. For a
            // binary file this is the 80-byte header plus whatever bytes follow up to the first
            // line break.
            reader = new StreamReader(file_name, Encoding.Default);
            read_line = reader.ReadLine();
            reader.Close();
        }
        catch (FileNotFoundException e)
        {
            // Every failure closes the reader if it was opened and reports UNKNOWN, so the caller
            // still attempts a binary parse.
            UnityEngine.Debug.LogError(e);
            reader?.Close();
            return EN_STL_FILE_FORMAT.UNKNOWN;
        }
        catch (IOException e)
        {
            UnityEngine.Debug.LogError(e);
            reader?.Close();
            return EN_STL_FILE_FORMAT.UNKNOWN;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e);
            reader?.Close();
            return EN_STL_FILE_FORMAT.UNKNOWN;
        }

        //Soridが始まっていればテキスト形式と断定
        System.Text.RegularExpressions.Regex reg_text = new System.Text.RegularExpressions.Regex("solid", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // Matching "solid" is case-insensitive and anywhere in the line. A binary file whose
        // header holds that word, as many exporters write, is still told apart by its size.
        if (reg_text.IsMatch(read_line) && !hasBinaryStlSize(File.ReadAllBytes(file_name)))
        {
            //テキストファイル形式
            UnityEngine.Debug.Log("This is text format");
            return EN_STL_FILE_FORMAT.TEXT;
        }

        //ファイルフォーマット、informationから判定する
        System.Text.RegularExpressions.Regex reg_binary = new System.Text.RegularExpressions.Regex("STL binary", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // A first line with "solid" in a file of binary size falls through to here. Without this
        // marker it ends as UNKNOWN, which callers also parse as binary.
        if (reg_binary.IsMatch(read_line))
        {
            //バイナリファイル形式
            UnityEngine.Debug.Log("This is binary format");
            return EN_STL_FILE_FORMAT.BINARY;
        }

        // UNKNOWN is not an error for the callers; they try the binary layout next.
        UnityEngine.Debug.Log(file_name + " is Unknown file format");
        return EN_STL_FILE_FORMAT.UNKNOWN;
    }



    /// <summary>
    /// Makes the same decision as analyzeStlFormat for data already in memory, for the download
    /// path. The first line is read from the bytes through RSLTextStreamReader, and the size test
    /// uses the same array.
    /// </summary>
    private EN_STL_FILE_FORMAT analyzeStlFormatFromBytes(byte[] data)
    {
        if ((data == null))
        {
            UnityEngine.Debug.LogError("data is empty");
            return EN_STL_FILE_FORMAT.UNKNOWN;
        }

        //ファイルを読み込んで形式を判定する
        string read_line = string.Empty; // テキストを一行ずつ読み込む
        StreamReader reader = null;
        try
        {
            reader = new RSLTextStreamReader(data);
            read_line = reader.ReadLine();
            reader.Close();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e);
            reader?.Close();
            return EN_STL_FILE_FORMAT.UNKNOWN;
        }

        //Soridが始まっていればテキスト形式と断定
        System.Text.RegularExpressions.Regex reg_text = new System.Text.RegularExpressions.Regex("solid", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        // hasBinaryStlSize is false for data shorter than 84 bytes, so a short buffer whose first
        // line has solid counts as text.
        if (reg_text.IsMatch(read_line) && !hasBinaryStlSize(data))
        {
            //テキストファイル形式
            UnityEngine.Debug.Log("This is text format");
            return EN_STL_FILE_FORMAT.TEXT;
        }

        //ファイルフォーマット、informationから判定する
        System.Text.RegularExpressions.Regex reg_binary = new System.Text.RegularExpressions.Regex("STL binary", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (reg_binary.IsMatch(read_line))
        {
            //バイナリファイル形式
            UnityEngine.Debug.Log("This is binary format");
            return EN_STL_FILE_FORMAT.BINARY;
        }

        UnityEngine.Debug.Log("data is Unknown file format");
        return EN_STL_FILE_FORMAT.UNKNOWN;
    }


    /// <summary>
    /// True when the data is as long as a binary STL with the triangle count at byte 80: an
    /// 80-byte header, that count and 50 bytes per triangle.
    /// </summary>
    private static bool hasBinaryStlSize(byte[] data)
    {
        // Worked example: a count of 2 needs 84 + 50 * 2 = 184 bytes. The length test comes first
        // so ToUInt32 never reads past the array. The 50L makes the product a long, so a count
        // near 4294967295 cannot wrap into a false match.
        return data.Length >= 84 && data.Length == 84 + 50L * BitConverter.ToUInt32(data, 80);
    }

    /// <summary>
    /// Loads the mesh from bin.
    /// Experiment version.
    /// 実験用
    /// </summary>
    /// <returns>The mesh from bin.</returns>
    /// <param name="stl_path">File name.</param>
    private List<Mesh> loadMeshFromBin(string stl_path)
    {
        try
        {
            // The whole file is loaded into memory and read with a BinaryReader, which reads
            // little-endian values, the byte order of the binary STL layout.
            var reader = new BinaryReader(new MemoryStream(File.ReadAllBytes(stl_path)));
            // The header carries no geometry, so it is skipped whatever it contains.
            reader.ReadBytes(80);//ヘッダー情報

            List<Vector3> mesh_vertices = new List<Vector3>();
            List<int> mesh_triangles = new List<int>();
            int triangle_idx = 0;
            // This count from byte 80 drives the loop. If the file holds fewer triangles than it
            // says, ReadSingle throws EndOfStreamException and the method returns null.
            uint number_of_triangle_eles = reader.ReadUInt32(); // UInt32: 4byte
            for (int tri_count = 0; tri_count < (long)number_of_triangle_eles; tri_count++)
            {
                // Each 50-byte record is a 12-byte normal, three 12-byte vertices and a 2-byte
                // attribute field. The stored normal is skipped because RecalculateNormals
                // rebuilds normals from the triangles.
                reader.ReadBytes(12);//法線
                //1点目
                float z = reader.ReadSingle(); // Single: 4byte
                float y = reader.ReadSingle();
                float x = reader.ReadSingle();
                Vector3 v_1 = new Vector3(x, y, z);
                //2点目
                z = reader.ReadSingle();
                y = reader.ReadSingle();
                x = reader.ReadSingle();
                Vector3 v_2 = new Vector3(x, y, z);
                //3点目
                z = reader.ReadSingle();
                y = reader.ReadSingle();
                x = reader.ReadSingle();
                Vector3 v_3 = new Vector3(x, y, z);
                if (m_is_read)
                {
                    // The vertices are stored in reverse order, v_3 first. This flips each
                    // triangle's winding and so which side Unity treats as its front.
                    mesh_vertices.Add(v_3);
                    mesh_vertices.Add(v_2);
                    mesh_vertices.Add(v_1);
                    // Each triangle gets three new vertices and the next three indices (0, 1, 2,
                    // then 3, 4, 5 and so on). Vertices are never shared, so a chunk always holds
                    // three vertices per triangle.
                    mesh_triangles.Add(triangle_idx++);
                    mesh_triangles.Add(triangle_idx++);
                    mesh_triangles.Add(triangle_idx++);
                }
                else
                {
                    m_is_read = true;
                }
                // The attribute field is read and dropped so the stream stays aligned on the next
                // 50-byte record.
                reader.ReadInt16();//オフセット

                //メッシュ制限をかける
                if (m_vetex_limit < mesh_vertices.Count)
                {
                    //Meshを生成する
                    addVerticesTriangles(m_tmp_meshes, mesh_vertices, mesh_triangles);
                    // The lists are reused for the next chunk, and the index restarts at 0 because
                    // triangle indices are local to each Mesh. With the default limit of 65534, a
                    // chunk is flushed when its count reaches 65535, which is after 21845
                    // triangles.
                    mesh_vertices.Clear();
                    mesh_triangles.Clear();
                    triangle_idx = 0;
                }
            }
            //余りをMesh化
            if (mesh_vertices.Count > 0)
            {
                //Meshを生成する
                addVerticesTriangles(m_tmp_meshes, mesh_vertices, mesh_triangles);
                // Vertices left after the loop form one last, smaller mesh. A file with zero
                // triangles adds nothing here.
                mesh_vertices.Clear();
                mesh_triangles.Clear();
                triangle_idx = 0;
            }
        }
        catch (System.IO.EndOfStreamException e)
        {
            // Every exception is logged and turned into null, which loadStlToScene reports as a
            // failed load.
            UnityEngine.Debug.LogError("EndOfStreamException " + e);
            return null;
        }
        catch (System.ObjectDisposedException e)
        {
            UnityEngine.Debug.LogError("ObjectDisposedException " + e);
            return null;
        }
        catch (System.IO.IOException e)
        {
            UnityEngine.Debug.LogError("IOException " + e);
            return null;
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("Exception " + e);
            return null;
        }
        // The chunks were appended to the shared m_tmp_meshes, and that list itself is returned.
        // loadStlToScene and downloadStl clear it after placing the meshes.
        return m_tmp_meshes;
    }

    /// <summary>
    /// Builds one Mesh from the current lists. ToArray copies them, so the caller can clear and
    /// refill the lists straight afterwards. Normals are computed from the triangles because the
    /// file's normals are skipped or never parsed.
    /// </summary>
    private void addVerticesTriangles(List<Mesh> target_mesh, List<Vector3> vertices, List<int> triangles)
    {
        Mesh mesh = new Mesh();
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateNormals();
        target_mesh.Add(mesh);// Meshを生成する
    }

    private List<Mesh> loadMeshFromText(string file_name)
    {
        if ((file_name == null) || (file_name == string.Empty))
        {
            // Null or empty names return null before any file is opened.
            UnityEngine.Debug.LogError("filename is enpty");
            return null;
        }

        //頂点読み込み用
        Regex[] regex_list = {
      new Regex(m_text_regex_ptn[0], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[1], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[2], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[3], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[4], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[5], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[6], RegexOptions.IgnoreCase)
    };

        //テキスト形式
        StreamReader reader = null;
        // Parsing starts in SOLID. Each pass of the loop reads one line, checks it against the
        // current state's pattern and moves on, so any line out of order, blank lines included,
        // ends the load with null.
        EN_TEXT_READ_STATE text_read_state = EN_TEXT_READ_STATE.SOLID;
        string read_line = null;

        //指定したファイルを開く
        reader = new StreamReader(file_name, System.Text.Encoding.Default);

        //3次元空間の点の構造体
        string[] regex_capture;

        //メッシュの作成
        List<Vector3> mesh_vertices = new List<Vector3>();
        List<int> mesh_triangles = new List<int>();
        int triangle_idx = 0;
        try
        {
            while ((read_line = reader.ReadLine()) != null)
            {
                switch (text_read_state)
                {
                    case EN_TEXT_READ_STATE.SOLID:
                        // The first line must start with solid after optional whitespace; anything
                        // may follow it, such as a model name.
                        if (!regex_list[0].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        text_read_state = EN_TEXT_READ_STATE.FACET_NORMAL;
                        break;

                    case EN_TEXT_READ_STATE.FACET_NORMAL:
                        // Inside the solid, either a facet line or endsolid is expected. endsolid
                        // flushes the remaining vertices and returns at once, so nothing after it
                        // is read.
                        if (!regex_list[1].IsMatch(read_line))
                        {
                            if (regex_list[6].IsMatch(read_line))
                            {
                                //終了条件
                                if (mesh_vertices.Count > 0)
                                {
                                    addVerticesTriangles(m_tmp_meshes, mesh_vertices, mesh_triangles);
                                }
                                mesh_vertices.Clear();
                                mesh_triangles.Clear();
                                triangle_idx = 0;
                                return m_tmp_meshes;
                            }

                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        text_read_state = EN_TEXT_READ_STATE.OUTER_LOOP;
                        break;

                    case EN_TEXT_READ_STATE.OUTER_LOOP:
                        // outer loop must come directly after the facet line.
                        if (!regex_list[2].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        text_read_state = EN_TEXT_READ_STATE.VERTEX;
                        break;

                    case EN_TEXT_READ_STATE.VERTEX:
                        // This state handles a whole facet: it checks the current line and reads
                        // two more itself, so three vertex lines must appear in a row.
                        if (!regex_list[3].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        // parseVertexes returns the first three numbers as strings. A null result
                        // makes the indexing throw, and the general catch below logs that with the
                        // current line and returns null.
                        regex_capture = parseVertexes(read_line);
                        // Numbers are parsed with the invariant culture, so '.' is always the
                        // decimal point. They are rebuilt as (third, second, first): vertex
                        // 1.0e+00 2.0e+00 3.0e+00 becomes (3, 2, 1), the same swap as the binary
                        // parser.
                        float z = float.Parse(regex_capture[2], CultureInfo.InvariantCulture);
                        float y = float.Parse(regex_capture[1], CultureInfo.InvariantCulture);
                        float x = float.Parse(regex_capture[0], CultureInfo.InvariantCulture);
                        Vector3 v_1 = new Vector3(z, y, x);
                        // If the file ends here, ReadLine gives null and IsMatch throws
                        // ArgumentNullException, which also ends in the general catch.
                        read_line = reader.ReadLine();
                        if (!regex_list[3].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        regex_capture = parseVertexes(read_line);
                        z = float.Parse(regex_capture[2], CultureInfo.InvariantCulture);
                        y = float.Parse(regex_capture[1], CultureInfo.InvariantCulture);
                        x = float.Parse(regex_capture[0], CultureInfo.InvariantCulture);
                        Vector3 v_2 = new Vector3(z, y, x);
                        read_line = reader.ReadLine();
                        if (!regex_list[3].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        regex_capture = parseVertexes(read_line);
                        z = float.Parse(regex_capture[2], CultureInfo.InvariantCulture);
                        y = float.Parse(regex_capture[1], CultureInfo.InvariantCulture);
                        x = float.Parse(regex_capture[0], CultureInfo.InvariantCulture);
                        Vector3 v_3 = new Vector3(z, y, x);

                        // Stored in reverse order like the binary path, so winding and chunking
                        // match for both formats.
                        mesh_vertices.Add(v_3);
                        mesh_vertices.Add(v_2);
                        mesh_vertices.Add(v_1);
                        mesh_triangles.Add(triangle_idx++);
                        mesh_triangles.Add(triangle_idx++);
                        mesh_triangles.Add(triangle_idx++);

                        text_read_state = EN_TEXT_READ_STATE.END_LOOP;
                        break;

                    case EN_TEXT_READ_STATE.END_LOOP:
                        // endloop and then endfacet must close each facet before the next facet
                        // line.
                        if (!regex_list[4].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        text_read_state = EN_TEXT_READ_STATE.END_FACET;
                        break;

                    case EN_TEXT_READ_STATE.END_FACET:
                        if (!regex_list[5].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        // After endfacet the parser waits for the next facet or for endsolid.
                        text_read_state = EN_TEXT_READ_STATE.FACET_NORMAL;
                        break;
                    default:
                        UnityEngine.Debug.LogError("Invalid line = " + read_line);
                        break;
                }

                //頂点数、メッシュ数が制限を超えたら、メッシュを作成して格納する
                //メッシュ制限をかける
                if (m_vetex_limit < mesh_vertices.Count)
                {
                    //Meshを生成する
                    addVerticesTriangles(m_tmp_meshes, mesh_vertices, mesh_triangles);
                    // The limit is tested after every line, but the count only changes in the
                    // VERTEX state, so chunks split at the same triangle counts as in the binary
                    // parser.
                    mesh_vertices.Clear();
                    mesh_triangles.Clear();
                    triangle_idx = 0;
                }
            }
            // Reached only when the file ends without endsolid. The vertices gathered so far still
            // form a final mesh below.
            reader.Close();
        }
        catch (System.IO.FileNotFoundException e)
        {
            // Every failure closes the reader and returns null, so a single malformed number fails
            // the whole load.
            UnityEngine.Debug.LogError("FileNotFoundException " + e.Message);
            reader.Close();
            return null;
        }
        catch (System.IO.IOException e)
        {
            UnityEngine.Debug.LogError("IOException " + e.Message);
            reader.Close();
            return null;
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("Exception " + e + " line= " + read_line);
            reader.Close();
            return null;
        }
        // Logs how many vertices remain for the final chunk.
        UnityEngine.Debug.Log("mesh_vertices.Count = " + mesh_vertices.Count);
        //余りをMesh化
        if (mesh_vertices.Count > 0)
        {
            addVerticesTriangles(m_tmp_meshes, mesh_vertices, mesh_triangles);
            mesh_vertices.Clear();
            mesh_triangles.Clear();
            triangle_idx = 0;
        }

        return m_tmp_meshes;
    }

    /// <summary>
    /// load  stl from url
    /// </summary>
    /// <param name="url">URL.</param>
    /// <param name="prefab">Prefab.</param>
    /// <param name="parent">Parent.</param>
    /// <param name="func">string Func.</param>
    public void loadMeshFromUrl(string url, GameObject prefab, GameObject parent, OnCompleteLoadUrl func)
    {
        // Download and parsing run in a coroutine on this component, so the call returns at once
        // and the result arrives through func.
        IEnumerator coroutine = downloadStl(url, prefab, parent, func);
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Same state machine as loadMeshFromText, but it reads from a reader the caller supplies, as
    /// downloadStl does with the downloaded bytes.
    /// </summary>
    private List<Mesh> loadMeshFromTextInnner(StreamReader reader)
    {
        if (reader == null)
        {
            UnityEngine.Debug.LogError("BinaryReader is null");
            return null;
        }

        //頂点読み込み用
        Regex[] regex_list = {
      new Regex(m_text_regex_ptn[0], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[1], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[2], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[3], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[4], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[5], RegexOptions.IgnoreCase),
      new Regex(m_text_regex_ptn[6], RegexOptions.IgnoreCase)
    };

        //指定したファイルを開く
        EN_TEXT_READ_STATE text_read_state = EN_TEXT_READ_STATE.SOLID;
        string read_line = null;
        string[] regex_capture;

        //メッシュの作成
        List<Vector3> mesh_vertices = new List<Vector3>();
        List<int> mesh_triangles = new List<int>();
        int triangle_idx = 0;
        try
        {
            while ((read_line = reader.ReadLine()) != null)
            {
                switch (text_read_state)
                {
                    case EN_TEXT_READ_STATE.SOLID:
                        if (!regex_list[0].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        text_read_state = EN_TEXT_READ_STATE.FACET_NORMAL;
                        break;

                    case EN_TEXT_READ_STATE.FACET_NORMAL:
                        if (!regex_list[1].IsMatch(read_line))
                        {
                            // As in loadMeshFromText, endsolid here ends the read and returns the
                            // meshes without reading further.
                            if (regex_list[6].IsMatch(read_line))
                            {
                                //終了条件
                                if (mesh_vertices.Count > 0)
                                {
                                    addVerticesTriangles(m_tmp_meshes, mesh_vertices, mesh_triangles);
                                }
                                mesh_vertices.Clear();
                                mesh_triangles.Clear();
                                triangle_idx = 0;
                                return m_tmp_meshes;
                            }

                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        text_read_state = EN_TEXT_READ_STATE.OUTER_LOOP;
                        break;

                    case EN_TEXT_READ_STATE.OUTER_LOOP:
                        if (!regex_list[2].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        text_read_state = EN_TEXT_READ_STATE.VERTEX;
                        break;

                    // Vertex lines are parsed with parseVertexes and swapped to (third, second,
                    // first), exactly as for files.
                    case EN_TEXT_READ_STATE.VERTEX:
                        if (!regex_list[3].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        regex_capture = parseVertexes(read_line);
                        float z = float.Parse(regex_capture[2], CultureInfo.InvariantCulture);
                        float y = float.Parse(regex_capture[1], CultureInfo.InvariantCulture);
                        float x = float.Parse(regex_capture[0], CultureInfo.InvariantCulture);
                        Vector3 v_1 = new Vector3(z, y, x);
                        read_line = reader.ReadLine();
                        if (!regex_list[3].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        regex_capture = parseVertexes(read_line);
                        z = float.Parse(regex_capture[2], CultureInfo.InvariantCulture);
                        y = float.Parse(regex_capture[1], CultureInfo.InvariantCulture);
                        x = float.Parse(regex_capture[0], CultureInfo.InvariantCulture);
                        Vector3 v_2 = new Vector3(z, y, x);
                        read_line = reader.ReadLine();
                        if (!regex_list[3].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        regex_capture = parseVertexes(read_line);
                        z = float.Parse(regex_capture[2], CultureInfo.InvariantCulture);
                        y = float.Parse(regex_capture[1], CultureInfo.InvariantCulture);
                        x = float.Parse(regex_capture[0], CultureInfo.InvariantCulture);
                        Vector3 v_3 = new Vector3(z, y, x);

                        mesh_vertices.Add(v_3);
                        mesh_vertices.Add(v_2);
                        mesh_vertices.Add(v_1);
                        mesh_triangles.Add(triangle_idx++);
                        mesh_triangles.Add(triangle_idx++);
                        mesh_triangles.Add(triangle_idx++);

                        text_read_state = EN_TEXT_READ_STATE.END_LOOP;
                        break;

                    case EN_TEXT_READ_STATE.END_LOOP:
                        if (!regex_list[4].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        text_read_state = EN_TEXT_READ_STATE.END_FACET;
                        break;

                    case EN_TEXT_READ_STATE.END_FACET:
                        if (!regex_list[5].IsMatch(read_line))
                        {
                            UnityEngine.Debug.LogError("not match! line=" + read_line);
                            return null;
                        }
                        text_read_state = EN_TEXT_READ_STATE.FACET_NORMAL;
                        break;
                    default:
                        UnityEngine.Debug.LogError("Invalid line = " + read_line);
                        break;
                }

                //頂点数、メッシュ数が制限を超えたら、メッシュを作成して格納する
                //メッシュ制限をかける
                if (m_vetex_limit < mesh_vertices.Count)
                {
                    //Meshを生成する
                    addVerticesTriangles(m_tmp_meshes, mesh_vertices, mesh_triangles);
                    mesh_vertices.Clear();
                    mesh_triangles.Clear();
                    triangle_idx = 0;
                }
            }
            // Reached when the data ends without endsolid; the gathered vertices still become a
            // final mesh.
            reader.Close();
        }
        catch (System.IO.FileNotFoundException e)
        {
            UnityEngine.Debug.LogError("FileNotFoundException " + e.Message);
            reader.Close();
            return null;
        }
        catch (System.IO.IOException e)
        {
            UnityEngine.Debug.LogError("IOException " + e.Message);
            reader.Close();
            return null;
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("Exception " + e + " line= " + read_line);
            reader.Close();
            return null;
        }
        UnityEngine.Debug.Log("mesh_vertices.Count = " + mesh_vertices.Count);
        //余りをMesh化
        if (mesh_vertices.Count > 0)
        {
            addVerticesTriangles(m_tmp_meshes, mesh_vertices, mesh_triangles);
            mesh_vertices.Clear();
            mesh_triangles.Clear();
            triangle_idx = 0;
        }

        return m_tmp_meshes;
    }

    /// <summary>
    /// Binary layout as in loadMeshFromBin, read from a caller-supplied reader over downloaded
    /// bytes. The same axis swap, winding reversal and chunk limit apply.
    /// </summary>
    private List<Mesh> loadMeshFromBinInnner(BinaryReader reader)
    {
        if (reader == null)
        {
            UnityEngine.Debug.LogError("BinaryReader is null");
            return null;
        }
        try
        {
            // The reader must be positioned at the start of the data, since skipping the header
            // and taking the count at byte 80 both assume it.
            reader.ReadBytes(80);//ヘッダー情報
            List<Vector3> mesh_vertices = new List<Vector3>();
            List<int> mesh_triangles = new List<int>();
            int triangle_idx = 0;
            // A count larger than the data holds ends in EndOfStreamException and a null result.
            uint number_of_triangle_eles = reader.ReadUInt32(); // UInt32: 4byte
            for (int tri_count = 0; tri_count < (long)number_of_triangle_eles; tri_count++)
            {
                reader.ReadBytes(12);//法線
                //1点目
                float z = reader.ReadSingle(); // Single: 4byte
                float y = reader.ReadSingle();
                float x = reader.ReadSingle();
                Vector3 v_1 = new Vector3(x, y, z);
                //2点目
                z = reader.ReadSingle();
                y = reader.ReadSingle();
                x = reader.ReadSingle();
                Vector3 v_2 = new Vector3(x, y, z);
                //3点目
                z = reader.ReadSingle();
                y = reader.ReadSingle();
                x = reader.ReadSingle();
                Vector3 v_3 = new Vector3(x, y, z);
                if (m_is_read)
                {
                    mesh_vertices.Add(v_3);
                    mesh_vertices.Add(v_2);
                    mesh_vertices.Add(v_1);
                    mesh_triangles.Add(triangle_idx++);
                    mesh_triangles.Add(triangle_idx++);
                    mesh_triangles.Add(triangle_idx++);
                }
                else
                {
                    m_is_read = true;
                }
                // Attribute bytes are dropped to stay aligned, as in loadMeshFromBin.
                reader.ReadInt16();//オフセット

                //メッシュ制限をかける
                if (m_vetex_limit < mesh_vertices.Count)
                {
                    //Meshを生成する
                    addVerticesTriangles(m_tmp_meshes, mesh_vertices, mesh_triangles);
                    mesh_vertices.Clear();
                    mesh_triangles.Clear();
                    triangle_idx = 0;
                }
            }
            //余りをMesh化
            if (mesh_vertices.Count > 0)
            {
                //Meshを生成する
                addVerticesTriangles(m_tmp_meshes, mesh_vertices, mesh_triangles);
                mesh_vertices.Clear();
                mesh_triangles.Clear();
                triangle_idx = 0;
            }
        }
        catch (System.IO.EndOfStreamException e)
        {
            UnityEngine.Debug.LogError("EndOfStreamException " + e);
            return null;
        }
        catch (System.ObjectDisposedException e)
        {
            UnityEngine.Debug.LogError("ObjectDisposedException " + e);
            return null;
        }
        catch (System.IO.IOException e)
        {
            UnityEngine.Debug.LogError("IOException " + e);
            return null;
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("Exception " + e);
            return null;
        }
        return m_tmp_meshes;
    }

    /// <returns>The stl.</returns>
    /// <param name="url">URL.</param>
    private IEnumerator downloadStl(string url, GameObject prefab, GameObject parent, OnCompleteLoadUrl func)
    {
        // Bad arguments end the coroutine with only a log entry. func is not called, so the log is
        // the only sign of failure.
        if (prefab == null)
        {
            UnityEngine.Debug.LogError("Parent prefab is enpty");
            yield break;
        }

        //ファイル読み込み
        if (url == null || url == string.Empty)
        {
            UnityEngine.Debug.LogError("Stl load url is enpty");
            yield break;
        }

        // The WWW request is yielded, so the coroutine resumes on a later frame once the download
        // has finished or failed.
        WWW www = new WWW(url);
        yield return www;

        // A non-empty error ends the coroutine before any object is created.
        if (!string.IsNullOrEmpty(www.error))
        {
            UnityEngine.Debug.LogError(www.error);
            yield break;
        }

        // Without a parent, a bare object from instanciateEmpty becomes the parent that func
        // receives.
        if (parent == null)
        {
            UnityEngine.Debug.Log("Parent GameObject is enpty");
            parent = instanciateEmpty();
        }

        // The downloaded bytes are classified with the same rules used for files.
        EN_STL_FILE_FORMAT format = analyzeStlFormatFromBytes(www.bytes);
        List<Mesh> mesh_list = null;
        switch (format)
        {
            case EN_STL_FILE_FORMAT.BINARY:
                // RSLBinStreamReader is passed where a BinaryReader is expected, and
                // RSLTextStreamReader where a StreamReader is; each is built over the downloaded
                // bytes.
                RSLBinStreamReader binary_reader = new RSLBinStreamReader(www.bytes);
                mesh_list = loadMeshFromBinInnner(binary_reader);
                if (mesh_list == null)
                {
                    UnityEngine.Debug.LogError("No meshes");
                    yield break;
                }
                break;

            case EN_STL_FILE_FORMAT.TEXT:
                RSLTextStreamReader text_reader = new RSLTextStreamReader(www.bytes);
                mesh_list = loadMeshFromTextInnner(text_reader);
                if (mesh_list == null)
                {
                    UnityEngine.Debug.LogError("No meshes");
                    yield break;
                }
                break;

            case EN_STL_FILE_FORMAT.UNKNOWN:
                // As with files, data that matches neither marker is tried as binary.
                RSLBinStreamReader unknown_reader = new RSLBinStreamReader(www.bytes);
                mesh_list = loadMeshFromBinInnner(unknown_reader); //エンコードの組み合わせによりテキスト形式と認識されないため
                if (mesh_list == null)
                {
                    UnityEngine.Debug.LogError("Please stl format file");
                    yield break;
                }
                break;

            default:
                UnityEngine.Debug.LogError("Please stl format file");
                yield break;
        }

        //prefabに入れる
        for (int i = 0; i < mesh_list.Count; i++)
        {
            // Placement repeats loadStlToScene: one prefab copy per mesh, planar X-Z UVs, then the
            // shared list is cleared.
            GameObject targetObject = Instantiate(prefab);
            targetObject.name = "StlPrefab" + i;
            targetObject.transform.parent = parent.transform;
            MeshFilter targetMesh = targetObject.GetComponent<MeshFilter>();
            targetMesh.mesh = mesh_list[i];

            Vector3[] v3 = targetMesh.mesh.vertices;
            Vector2[] v2 = new Vector2[v3.Length];
            for (int j = 0; j < v2.Length; ++j)
            {
                v2[j] = new Vector2(v3[j].x, v3[j].z);
            }
            targetMesh.mesh.uv = v2;
        }
        mesh_list.Clear();

        //リソース削除
        Resources.UnloadUnusedAssets();
        // Cleanup runs after the meshes are attached to scene objects, as in loadStlToScene.
        GC.Collect();

        // func receives parent only after every part is in place; a null func throws
        // NullReferenceException here.
        func(parent);
    }


    /// <summary>
    /// Matches only numbers written with a decimal point and a lower-case e exponent, such as
    /// -1.250000e+01. Plain forms like 1.5 or 3 do not match, so such a vertex line fails to load.
    /// </summary>
    private string[] parseVertexes(string src)
    {
        //頂点座標の正規表現
        Regex reg = new Regex(@"-?[0-9]*\.[0-9]*e[\+|\-][0-9]*");
        MatchCollection match_result = reg.Matches(src);

        // Fewer than three numbers cannot make a vertex, so null is returned after logging the
        // count and the line.
        if (3 > match_result.Count)
        {
            UnityEngine.Debug.LogError("invalid format. Count= " + match_result.Count + " src= " + src);
            return null;
        }

        // Only the first three matches are kept; any further numbers on the line are ignored.
        string[] regex_capture = new string[3];
        for (int i = 0; i < 3; i++)
        {
            regex_capture[i] = match_result[i].Value;
        }

        return regex_capture;
    }
}
