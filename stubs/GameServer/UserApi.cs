// Stand-in for the game's server: users, sign-in, the fixed lists (ng words, countries, notices), token and contact.
using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Api
    {
        static readonly string[] StartKeys = { "startPositionX", "startPositionY", "startPositionZ", "startRotationX", "startRotationY", "startRotationZ" };

        void MapUsers()
        {
            Post("authentication", (c, b) => new JsonObject());

            // code 204: the name is taken by another user.
            Post("user/new", (c, b) =>
            {
                string name = Store.Str(b["name"]);
                if (NameTaken(name, 0)) return new JsonObject { ["code"] = 204, ["message"] = "name already taken" };
                var u = new Store.User { Id = s.NewUserId(), Name = name, CountryNo = Store.Int(b["countryNo"]), LanguageNo = Store.Int(b["languageNo"]), Uuid = Uuid(c) };
                s.Users[u.Id] = u;
                return new JsonObject { ["id"] = u.Id };
            });

            // An empty name keeps the old one (the settings panel sends "" when only the country changes).
            Post("user/update", (c, b) =>
            {
                var u = s.UserOf(Store.Int(b["userId"]));
                if (u == null) return null;
                string name = Store.Str(b["name"]);
                if (name != "" && NameTaken(name, u.Id)) return new JsonObject { ["code"] = 204, ["message"] = "name already taken" };
                if (name != "") u.Name = name;
                if (b.ContainsKey("countryNo")) u.CountryNo = Store.Int(b["countryNo"]);
                if (b.ContainsKey("languageNo")) u.LanguageNo = Store.Int(b["languageNo"]);
                if (b.ContainsKey("mainmobilityId")) u.MainMobilityId = Store.Int(b["mainmobilityId"]);
                for (int i = 0; i < StartKeys.Length; i++)
                    if (b.ContainsKey(StartKeys[i])) u.Start[i] = Store.Num(b[StartKeys[i]]);
                return s.RankReply(u);
            });

            Get("user/{id:int}", c =>
            {
                var u = s.UserOf(Id(c));
                return u == null ? null : new JsonObject { ["item"] = s.UserItem(u) };
            });

            Get("ngword", c => new JsonObject { ["items"] = s.NgWords.DeepClone() });
            Get("countries", c => new JsonObject { ["items"] = s.Countries.DeepClone() });

            Post("token", (c, b) =>
            {
                var u = s.UserByUuid(Uuid(c));
                if (u != null) u.DeviceToken = Store.Str(b["deviceToken"]);
                return new JsonObject();
            });

            Post("contact", (c, b) =>
            {
                s.Contacts.Add(b);
                return new JsonObject();
            });

            // notice/{from},{lang}: the notices in that language (LanguageNo: 0 Japanese, 1 English)
            // dated from the yyyyMMddHHmmss time on, newest first.
            Get("notice/{arg}", c =>
            {
                string[] arg = (c.Request.RouteValues["arg"] as string ?? "").Split(',');
                DateTime from;
                if (!DateTime.TryParseExact(arg[0], "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out from)) from = DateTime.MinValue;
                var items = s.Notices.OfType<JsonObject>()
                    .Where(n => (arg.Length < 2 || Store.Str(n["lang"]) == arg[1]) && NoticeDate(n) >= from)
                    .OrderByDescending(NoticeDate).ThenByDescending(n => Store.Int(n["id"]))
                    .Select(n => (JsonNode)Notice(n));
                return new JsonObject { ["items"] = new JsonArray(items.ToArray()) };
            });

            Get("notice/detail/{id:int}", c =>
            {
                var n = s.Notices.OfType<JsonObject>().FirstOrDefault(x => Store.Int(x["id"]) == Id(c));
                return n == null ? null : new JsonObject { ["item"] = Notice(n) };
            });

            // The newest notice marked important, as one object under items.
            Get("important", c =>
            {
                var n = s.Notices.OfType<JsonObject>().Where(x => x["important"] != null && (bool)x["important"]).OrderByDescending(NoticeDate).FirstOrDefault();
                return new JsonObject { ["items"] = n == null ? new JsonObject() : Notice(n) };
            });
        }

        bool NameTaken(string name, int self)
        {
            return s.Users.Values.Any(u => u.Id != self && u.Name == name);
        }

        static DateTime NoticeDate(JsonObject n)
        {
            return DateTime.ParseExact(Store.Str(n["createdAt"]), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        static JsonObject Notice(JsonObject n)
        {
            var o = new JsonObject();
            foreach (var key in new[] { "id", "title", "notice", "url", "createdAt" }) o[key] = n[key] == null ? null : n[key].DeepClone();
            return o;
        }
    }
}
