// Stand-in for the game's server: the state it keeps in memory, built from what clients post, and the reply shapes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Store
    {
        public class User
        {
            public int Id, CountryNo, LanguageNo, MainMobilityId, Points;
            public string Name, Uuid, DeviceToken;
            public double[] Start = new double[6];
            public List<int> Modules = new List<int>();
        }

        public class Vehicle
        {
            public int Id, UserId;
            public DateTime Created;
            public JsonObject Body;
            public JsonArray Motions = new JsonArray();
            public List<Recording> Recordings = new List<Recording>();
            public List<int> Prizes = new List<int>();
            public JsonArray Encounters = new JsonArray();
            public Dictionary<int, HashSet<string>> Reactions = new Dictionary<int, HashSet<string>>();
        }

        public class Module
        {
            public int Id, UserId;
            public JsonObject Body, Motion;
        }

        public class Recording
        {
            public int Id, UserId;
            public JsonObject Item;
        }

        public class Result
        {
            public int MobilityId, EventId, Point;
            public double Time, Score;
            public DateTime Date;
        }

        public enum Shape { Mobility, MyMobility, Nearmob, Champion }

        public static readonly string[] ReactionTypes = { "FUNNY", "AMAZING", "CUTE", "COOL", "LIKE" };

        // Rank rule: an encounter (encount) gives the encountering user 1 point, and a mini-game result
        // (eventhistory) gives the vehicle's owner 1 point plus the posted point. Ranks take the points
        // of the client's own table (ApiEventManager.GetRankMaxPoint) to pass, one after the other:
        // 0-9 points is Rank E, 10-29 Rank D, 30-79 Rank C, and so on; Rank Legend is the last.
        static readonly string[] RankNames = { "Rank E", "Rank D", "Rank C", "Rank B", "Rank A", "Rank AA", "Rank AAA", "Rank Legend" };
        static readonly int[] RankSpans = { 10, 20, 50, 100, 300, 500, 800, 1000 };

        public readonly object Lock = new object();
        public readonly Dictionary<int, User> Users = new Dictionary<int, User>();
        public readonly Dictionary<int, Vehicle> Vehicles = new Dictionary<int, Vehicle>();
        public readonly Dictionary<int, Module> Modules = new Dictionary<int, Module>();
        public readonly List<Result> Results = new List<Result>();
        public readonly List<JsonObject> Contacts = new List<JsonObject>();
        public readonly JsonArray NgWords, Countries, Notices;
        int lastUser, lastVehicle, lastModule, lastRecording, lastMotion;

        public Store(string dataDir)
        {
            NgWords = Load(dataDir, "ngwords.json");
            Countries = Load(dataDir, "countries.json");
            Notices = Load(dataDir, "notices.json");
        }

        static JsonArray Load(string dir, string name)
        {
            return (JsonArray)JsonNode.Parse(File.ReadAllText(Path.Combine(dir, name)));
        }

        public int NewUserId() { return ++lastUser; }
        public int NewVehicleId() { return ++lastVehicle; }
        public int NewModuleId() { return ++lastModule; }
        public int NewRecordingId() { return ++lastRecording; }
        public int NewMotionId() { return ++lastMotion; }

        public static double Num(JsonNode n)
        {
            if (n == null) return 0;
            string t = n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
            double d;
            return double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        public static int Int(JsonNode n) { return (int)Math.Round(Num(n)); }

        public static string Str(JsonNode n)
        {
            if (n == null) return "";
            return n.GetValueKind() == JsonValueKind.String ? n.GetValue<string>() : n.ToJsonString();
        }

        public static string Date(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

        public User UserOf(int id)
        {
            User u;
            return Users.TryGetValue(id, out u) ? u : null;
        }

        public User UserByUuid(string uuid)
        {
            if (string.IsNullOrEmpty(uuid)) return null;
            return Users.Values.LastOrDefault(u => u.Uuid == uuid);
        }

        // Returns the rank name, the points made inside that rank and the points the rank takes.
        public static (string Name, int Points, int Span) RankOf(int points)
        {
            int i = 0;
            while (i < RankSpans.Length - 1 && points >= RankSpans[i]) points -= RankSpans[i++];
            return (RankNames[i], Math.Min(points, RankSpans[i]), RankSpans[i]);
        }

        // The user item that user/{id} sends. point and rankupPoint are the points made in the current
        // rank and the points it takes, as the client draws them (point / rankupPoint on the gauge).
        public JsonObject UserItem(User u)
        {
            var r = RankOf(u.Points);
            var mine = Vehicles.Values.Where(v => v.UserId == u.Id).Select(v => v.Id).ToList();
            return new JsonObject
            {
                ["userId"] = u.Id, ["name"] = u.Name, ["countryNo"] = u.CountryNo, ["languageNo"] = u.LanguageNo,
                ["rank"] = r.Name, ["point"] = r.Points, ["rankupPoint"] = r.Span,
                ["mobiltyCount"] = mine.Count,
                ["copiedCount"] = Vehicles.Values.Count(v => mine.Contains(Int(v.Body["parentId"]))),
                ["mainmobilityId"] = u.MainMobilityId,
                ["startPositionX"] = u.Start[0], ["startPositionY"] = u.Start[1], ["startPositionZ"] = u.Start[2],
                ["startRotationX"] = u.Start[3], ["startRotationY"] = u.Start[4], ["startRotationZ"] = u.Start[5],
            };
        }

        // Top-level rank keys of the encount and eventhistory replies: there rankupPoint is the points
        // still missing to the next rank (the client shows span - rankupPoint).
        public JsonObject RankReply(User u)
        {
            var r = RankOf(u == null ? 0 : u.Points);
            return new JsonObject { ["rank"] = r.Name, ["rankupPoint"] = r.Span - r.Points };
        }

        // A vehicle as the client reads it: the posted fields (core part, name, childPartsList as posted)
        // and what the server adds. The mobility, nearmob and champion readers take reactionType as a
        // number (1..5 in ReactionTypes order), the my-mobility reader as the type's name; nearmob
        // replies carry the latest recording as it was posted, the others every recording, with each
        // motion's motionNum also under motionId and the motion count as recordedData.
        public JsonObject VehicleItem(Vehicle v, Shape shape)
        {
            var o = (JsonObject)v.Body.DeepClone();
            var owner = UserOf(v.UserId);
            o["mobilityId"] = v.Id;
            o["date"] = Date(v.Created);
            o["createdUserId"] = v.UserId;
            o["createdUserName"] = owner == null ? "" : owner.Name;
            o["createdUserRank"] = RankOf(owner == null ? 0 : owner.Points).Name;
            o["copiedCount"] = Vehicles.Values.Count(c => Int(c.Body["parentId"]) == v.Id);
            var list = new JsonArray();
            for (int t = 0; t < ReactionTypes.Length; t++)
            {
                int n = v.Reactions.Values.Count(s => s.Contains(ReactionTypes[t]));
                if (n > 0) list.Add(new JsonObject { ["reactionType"] = shape == Shape.MyMobility ? ReactionTypes[t] : (JsonNode)(t + 1), ["count"] = n });
            }
            string key = shape == Shape.MyMobility ? "reactionList" : shape == Shape.Champion ? "reactions" : "items";
            o["reaction"] = new JsonObject { ["allCount"] = AllCount(v), [key] = list };
            o["prizedMasterIdList"] = new JsonArray(v.Prizes.Select(p => (JsonNode)p).ToArray());
            o["encountList"] = v.Encounters.DeepClone();
            o["registerdMotionList"] = v.Motions.DeepClone();
            if (shape == Shape.Nearmob)
            {
                if (v.Recordings.Count == 0) return o;
                var last = v.Recordings[v.Recordings.Count - 1];
                var rec = (JsonObject)last.Item.DeepClone();
                rec["recordedId"] = last.Id;
                o["recordedMotion"] = rec;
            }
            else
            {
                var recs = new JsonArray();
                foreach (var r in v.Recordings)
                {
                    var rec = (JsonObject)r.Item.DeepClone();
                    rec["recordedId"] = r.Id;
                    var motions = rec["motions"] as JsonArray ?? new JsonArray();
                    foreach (var m in motions.OfType<JsonObject>()) m["motionId"] = Int(m["motionNum"]);
                    rec["recordedData"] = motions.Count;
                    recs.Add(rec);
                }
                o["recordedMotionList"] = recs;
            }
            if (shape == Shape.Champion) o["createUserId"] = v.UserId;
            return o;
        }

        public int AllCount(Vehicle v) { return v.Reactions.Values.Sum(s => s.Count); }

        // A list reply in the my-mobility form: count and items.
        public JsonObject VehicleList(IEnumerable<Vehicle> vehicles, Shape shape)
        {
            var items = new JsonArray(vehicles.Select(v => (JsonNode)VehicleItem(v, shape)).ToArray());
            return new JsonObject { ["count"] = items.Count, ["items"] = items };
        }

        // The module as module/{id} sends it: the posted fields, with moduleRotationX/Y/Z also under
        // mobilmoRotationX/Y/Z and each part's LeapFixed also under leapFixed (the names the reader
        // uses), and the motion last posted to moduleMotion/new (an empty one before that).
        public JsonObject ModuleItem(Module m)
        {
            var o = (JsonObject)m.Body.DeepClone();
            o["moduleId"] = m.Id;
            o["createdUserId"] = m.UserId;
            foreach (var a in new[] { "X", "Y", "Z" }) o["mobilmoRotation" + a] = Num(m.Body["moduleRotation" + a]);
            var parts = o["childPartsList"] as JsonArray;
            if (parts == null) o["childPartsList"] = parts = new JsonArray();
            foreach (var p in parts.OfType<JsonObject>()) p["leapFixed"] = Int(p["LeapFixed"]);
            o["registerdMotion"] = m.Motion == null
                ? new JsonObject { ["motionId"] = 0, ["actionId"] = 0, ["motionData"] = new JsonArray() }
                : m.Motion.DeepClone();
            return o;
        }

        // Gives each motionData entry a poseId, as the server numbers poses.
        public JsonArray NumberPoses(JsonNode motionData)
        {
            var list = motionData is JsonArray a ? (JsonArray)a.DeepClone() : new JsonArray();
            int pose = 0;
            foreach (var d in list.OfType<JsonObject>()) d["poseId"] = ++pose;
            return list;
        }
    }
}
