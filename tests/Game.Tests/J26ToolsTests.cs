/*
 * Exercises two groups of game tools through the running scene. The STL test writes the same
 * 12-triangle box as a text file and a binary file. It loads each, plus a binary copy whose header
 * starts with "solid", under a decimal-comma culture and checks the mesh the loader puts under a
 * new parent. It then lowers the vertex limit to force a split and converts a point to longitude
 * and latitude. The debug test drives a GameHarness from the title screen through login into the
 * world, taps each debug switch and checks the physics, lighting, rendering and FPS-label state it
 * changes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // J26 the STL loader and PointToGps, J27 the debug switches and the FPS label.
    public class ToolsTests
    {
        // A box from (-1,0,0) to (12.5,2,3): 8 corners, 12 triangles wound outward.
        static readonly Vector3[] Corners =
        {
            new Vector3(-1, 0, 0), new Vector3(12.5f, 0, 0), new Vector3(12.5f, 2, 0), new Vector3(-1, 2, 0),
            new Vector3(-1, 0, 3), new Vector3(12.5f, 0, 3), new Vector3(12.5f, 2, 3), new Vector3(-1, 2, 3),
        };
        /// <summary>
        /// Three indices per triangle into Corners; the first triangle, 0,2,1, lies on the z=0
        /// face, whose outward normal is (0,0,-1).
        /// </summary>
        static readonly int[] Faces = { 0, 2, 1, 0, 3, 2, 4, 5, 6, 4, 6, 7, 0, 1, 5, 0, 5, 4, 3, 7, 6, 3, 6, 2, 0, 4, 7, 0, 7, 3, 1, 2, 6, 1, 6, 5 };

        /// <summary>
        /// Invariant culture keeps a decimal point in the text file whatever the current culture
        /// is: 12.5 becomes "12.5e+00" and -1 becomes "-1.0e+00".
        /// </summary>
        static string Number(float f) { return f.ToString("0.0###", CultureInfo.InvariantCulture) + "e+00"; }

        static void WriteCubes(string text, string binary)
        {
            var sb = new StringBuilder("solid cube\n");
            var w = new BinaryWriter(File.Create(binary));
            // Binary layout: an 80-byte header, a 32-bit triangle count, then per triangle a zero
            // normal, three vertices of three floats each and a 16-bit attribute, 50 bytes per
            // triangle.
            w.Write(Encoding.ASCII.GetBytes("binary cube".PadRight(80)));
            w.Write(12u);
            for (int t = 0; t < 12; t++)
            {
                sb.Append(" facet normal 0.0e+00 0.0e+00 0.0e+00\n  outer loop\n");
                w.Write(0f); w.Write(0f); w.Write(0f);
                for (int k = 0; k < 3; k++)
                {
                    Vector3 v = Corners[Faces[t * 3 + k]];
                    sb.Append("   vertex " + Number(v.x) + " " + Number(v.y) + " " + Number(v.z) + "\n");
                    w.Write(v.x); w.Write(v.y); w.Write(v.z);
                }
                sb.Append("  endloop\n endfacet\n");
                w.Write((short)0);
            }
            // Closing flushes the binary file before the test reads it back.
            w.Close();
            File.WriteAllText(text, sb.Append("endsolid cube\n").ToString());
        }

        [Fact]
        public void J26_StlLoaderReadsTextAndBinaryCubeAndPointToGpsGivesLonLat()
        {
            Player.Reset();
            string dir = Path.Combine(Path.GetTempPath(), "stl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string text = Path.Combine(dir, "cube.stl"), binary = Path.Combine(dir, "cube-bin.stl");
            WriteCubes(text, binary);
            new GameObject("StlLoader").AddComponent<RuntimeStlLoader>();
            new GameObject("Gps").AddComponent<PointToGps>();
            var prefab = new GameObject("Piece", typeof(MeshFilter), typeof(MeshRenderer));
            Player.Frame();

            RuntimeStlLoader loader = RuntimeStlLoader.getInstance();
            // A binary file whose header begins with "solid", read on a device that writes a decimal comma.
            string solidBinary = Path.Combine(dir, "cube-solid.stl");
            byte[] bytes = File.ReadAllBytes(binary);
            // Only the first header bytes change, so the loader must recognise the file as binary
            // by something other than a leading "solid".
            Encoding.ASCII.GetBytes("solid cube").CopyTo(bytes, 0);
            File.WriteAllBytes(solidBinary, bytes);
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so parsing "12.5e+00" with the current
            // culture would misread the text file.
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            foreach (string file in new[] { text, binary, solidBinary })
            {
                GameObject parent = loader.loadStlToScene(file, prefab, null);
                Assert.Equal(1, parent.transform.childCount);
                Mesh mesh = parent.transform.GetChild(0).GetComponent<MeshFilter>().sharedMesh;
                Assert.Equal(36, mesh.vertexCount);
                Assert.Equal(36, mesh.triangles.Length);
                // The file's x and z trade places and each triangle's corners come in reverse order.
                Vector3[] v = mesh.vertices;
                // Tracing triangle 0,2,1: corners (-1,0,0), (12.5,2,0), (12.5,0,0), reversed and
                // with x and z swapped, give (0,0,12.5), (0,2,12.5), (0,0,-1).
                Assert.Equal(new Vector3(0, 0, 12.5f), v[0]);
                Assert.Equal(new Vector3(0, 2, 12.5f), v[1]);
                Assert.Equal(new Vector3(0, 0, -1), v[2]);
                // Every normal in the files is zero, yet the expected value is the z=0 face's
                // outward normal (0,0,-1) with x and z swapped.
                Assert.Equal(new Vector3(-1, 0, 0), mesh.normals[0]);
                // The box's maximum corner (12.5,2,3) with x and z swapped.
                Assert.Equal(new Vector3(3, 2, 12.5f), mesh.bounds.max);
            }
            CultureInfo.CurrentCulture = culture;
            loader.m_vetex_limit = 30;
            // The 36 vertices exceed a limit of 30, so the same file now yields two children.
            Assert.Equal(2, loader.loadStlToScene(binary, prefab, null).transform.childCount);
            Directory.Delete(dir, true);

            // The point rises 1 over a horizontal distance of 1, giving 45 degrees in the second
            // component; the first must be -90, both to three decimal places.
            Vector2 lonLat = PointToGps.Instance.GetLatitudeLongitude(new Vector3(0, 1, -1));
            Assert.Equal(-90f, lonLat.x, 3);
            Assert.Equal(45f, lonLat.y, 3);
        }

        [Fact]
        public void J27_DebugSwitchesChangeWhatTheyNameAndTheFpsLabelShows()
        {
            // The using block disposes the harness even when an assertion inside it fails.
            using (var game = new GameHarness())
            {
                // The debug panel shows with the world's screens only, not the title or My Page.
                game.Run("wait 3");
                Assert.False(Player.FindPath("UI/Debug").activeSelf);
                // Logs in with a one-part vehicle description; the panel stays hidden on My Page
                // too.
                game.LogIn("wait 3", "{\"corePartsName\":\"partsCube\",\"corePartsColor\":0,\"corePartsScaleX\":1,\"corePartsScaleY\":1,\"corePartsScaleZ\":1,\"name\":\"First\",\"situation\":\"MAIN\",\"parentId\":0,\"childPartsList\":[]}");
                Assert.False(Player.FindPath("UI/Debug").activeSelf);
                game.Run("tap UI/MyPage/WorldButton", "wait 2");
                var vehicle = PlayerMobilmoManager.Instance.playerMobilmo.gameObject;
                // A physics object that is not the vehicle, used to see which bodies the Physic
                // switch affects.
                var rock = new GameObject("Rock", typeof(BoxCollider), typeof(Rigidbody));

                // The debug panel's switches, each on at first.
                game.Run("tap UI/Debug/Friction1");
                // The friction switch is checked on the material asset loaded from Resources, not
                // on any one collider.
                Assert.Equal(PhysicMaterialCombine.Minimum, Resources.Load<PhysicMaterial>("PhysicMaterials/MobilityPhysic").frictionCombine);

                // Two taps of Shadow take every light in LightManager from hard shadows to none
                // and back.
                Assert.All(LightManager.Instance.LightList, o => Assert.Equal(LightShadows.Hard, o.light.shadows));
                game.Run("tap UI/Debug/Shadow");
                Assert.All(LightManager.Instance.LightList, o => Assert.Equal(LightShadows.None, o.light.shadows));
                game.Run("tap UI/Debug/Shadow");
                Assert.All(LightManager.Instance.LightList, o => Assert.Equal(LightShadows.Hard, o.light.shadows));

                // Only the light of type WORLD is checked for the Light switch.
                Light world = Array.Find(LightManager.Instance.LightList, o => o.type == eLIGHTTYPE.WORLD).light;
                game.Run("tap UI/Debug/Light");
                Assert.False(world.enabled);
                game.Run("tap UI/Debug/Light");
                Assert.True(world.enabled);

                game.Run("tap UI/Debug/RenderBG", "tap UI/Debug/RenderNPC");
                Assert.False(Player.FindPath("Planet/PlanetMap").GetComponent<MeshRenderer>().enabled);
                Assert.False(Player.FindPath("Planet/Area1/TimeAttackChara").activeSelf);

                // Physic makes other bodies kinematic and turns their colliders off but leaves the
                // player vehicle and the first area floor collider active; a second tap restores
                // the rock.
                game.Run("tap UI/Debug/Physic");
                Assert.True(rock.GetComponent<Rigidbody>().isKinematic);
                Assert.False(rock.GetComponent<Collider>().enabled);
                Assert.False(vehicle.GetComponent<Rigidbody>().isKinematic);
                Assert.True(vehicle.GetComponent<Collider>().enabled);
                Assert.True(WorldManager.Instance.EreaFloor[0].GetComponent<Collider>().enabled);
                game.Run("tap UI/Debug/Physic");
                Assert.False(rock.GetComponent<Rigidbody>().isKinematic);
                Assert.True(rock.GetComponent<Collider>().enabled);

                string fps = SceneManager.Instance.fpsText.text;
                Assert.StartsWith("FPS:", fps);
                // The text after the four-character "FPS:" prefix must parse to 30 within three
                // decimal places.
                Assert.Equal(30f, float.Parse(fps.Substring(4)), 3);
            }
        }
    }
}
