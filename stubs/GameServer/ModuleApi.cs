// Stand-in for the game's server: action parts (modules), their motions, the user's module list and copies.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Api
    {
        void MapModules()
        {
            // The body is kept as posted; the module joins its maker's module list.
            Post("module/new", (c, b) =>
            {
                var m = new Store.Module { Id = s.NewModuleId(), UserId = Store.Int(b["createdUserId"]), Body = b };
                s.Modules[m.Id] = m;
                var u = s.UserOf(m.UserId);
                if (u != null) u.Modules.Add(m.Id);
                return new JsonObject { ["id"] = m.Id };
            });

            // The module's motion: {item:{motionData}, moduleId, actionId}, kept with a motionId and numbered poses.
            Post("moduleMotion/new", (c, b) =>
            {
                Store.Module m;
                if (!s.Modules.TryGetValue(Store.Int(b["moduleId"]), out m)) return null;
                var item = b["item"] as JsonObject ?? new JsonObject();
                m.Motion = new JsonObject { ["motionId"] = s.NewMotionId(), ["actionId"] = Store.Int(b["actionId"]), ["motionData"] = s.NumberPoses(item["motionData"]) };
                return new JsonObject();
            });

            Get("module/{id:int}", c =>
            {
                Store.Module m;
                return s.Modules.TryGetValue(Id(c), out m) ? new JsonObject { ["item"] = s.ModuleItem(m) } : null;
            });

            // myModule?userId=U&num=N&sort=S: the ids of the modules the user made or copied, oldest first
            // (newest first for sort 1).
            Get("myModule", c =>
            {
                var u = s.UserOf(Query(c, "userId"));
                var ids = u == null ? new int[0] : u.Modules.Where(s.Modules.ContainsKey).ToArray();
                var list = Query(c, "sort") == 1 ? ids.OrderByDescending(i => i) : ids.OrderBy(i => i);
                var items = new JsonArray(Take(list, c).Select(i => (JsonNode)i).ToArray());
                return new JsonObject { ["count"] = items.Count, ["items"] = items };
            });

            // A copy leaves the asking user's module list; its maker's deletion removes the module from
            // every list. The asking user's vehicles that carry it go with it.
            Post("module/del/{id:int}", (c, b) =>
            {
                Store.Module m;
                if (!s.Modules.TryGetValue(Id(c), out m)) return null;
                var me = s.UserByUuid(Uuid(c));
                if (me != null && me.Id != m.UserId) me.Modules.Remove(m.Id);
                else
                {
                    s.Modules.Remove(m.Id);
                    foreach (var u in s.Users.Values) u.Modules.Remove(m.Id);
                }
                foreach (var v in s.Vehicles.Values.Where(v => me != null && v.UserId == me.Id && Carries(v, m.Id)).ToList()) s.Vehicles.Remove(v.Id);
                return new JsonObject();
            });

            // The vehicles that use the module, in the my-mobility form; code 203 when there are none.
            Get("moduleDna/{id:int}", c =>
            {
                int id = Id(c);
                var users = s.Vehicles.Values.Where(v => Carries(v, id));
                var reply = s.VehicleList(users.OrderByDescending(v => v.Id), Store.Shape.MyMobility);
                if (reply["items"].AsArray().Count == 0) { reply["code"] = 203; reply["message"] = "no vehicle uses this module"; }
                return reply;
            });

            // {userId, moduleId} (and mobilityId when copied while making a vehicle): the module joins
            // the user's module list.
            Post("copyModule", (c, b) =>
            {
                var u = s.UserOf(Store.Int(b["userId"]));
                int id = Store.Int(b["moduleId"]);
                if (u == null || !s.Modules.ContainsKey(id)) return null;
                if (!u.Modules.Contains(id)) u.Modules.Add(id);
                return new JsonObject();
            });
        }

        static bool Carries(Store.Vehicle v, int moduleId)
        {
            return (v.Body["childPartsList"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().Any(p => Store.Int(p["moduleId"]) == moduleId);
        }
    }
}
