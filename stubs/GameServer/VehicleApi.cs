// Stand-in for the game's server: vehicles, their action motions and recordings, and the lists that show them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public partial class Api
    {
        void MapVehicles()
        {
            // The body is kept as posted (core part, name, situation, description, parentId, childPartsList).
            Post("mobility/new", (c, b) =>
            {
                var v = new Store.Vehicle { Id = s.NewVehicleId(), UserId = Store.Int(b["createdUserId"]), Created = DateTime.Now, Body = b };
                s.Vehicles[v.Id] = v;
                return new JsonObject { ["id"] = v.Id };
            });

            Post("mobility/update", (c, b) =>
            {
                var v = VehicleOf(b["mobilityId"]);
                if (v == null) return null;
                foreach (var key in new[] { "name", "situation", "description" })
                    if (b.ContainsKey(key)) v.Body[key] = Store.Str(b[key]);
                return new JsonObject();
            });

            Post("mobility/del/{id:int}", (c, b) => s.Vehicles.Remove(Id(c)) ? new JsonObject() : null);

            Get("mobility/{id:int}", c =>
            {
                Store.Vehicle v;
                return s.Vehicles.TryGetValue(Id(c), out v) ? new JsonObject { ["item"] = s.VehicleItem(v, Store.Shape.Mobility) } : null;
            });

            // mymobility?userId=U&num=N&sort=S: the user's vehicles, newest first for sort 1.
            Get("mymobility", c =>
            {
                int user = Query(c, "userId");
                return s.VehicleList(Take(Sorted(s.Vehicles.Values.Where(v => v.UserId == user), Query(c, "sort")), c), Store.Shape.MyMobility);
            });

            // The action buttons' motions: each posted item becomes one registered motion (replacing
            // the vehicle's earlier ones), with a motionId and numbered poses.
            Post("motion/new", (c, b) =>
            {
                var v = VehicleOf(b["mobilityId"]);
                if (v == null) return null;
                v.Motions = new JsonArray();
                foreach (var item in (b["items"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    v.Motions.Add(new JsonObject { ["motionId"] = s.NewMotionId(), ["mobilityId"] = v.Id, ["motionData"] = s.NumberPoses(item["motionData"]) });
                return new JsonObject();
            });

            Post("recording/new", (c, b) =>
            {
                var v = VehicleOf(b["mobilityId"]);
                if (v == null) return null;
                var r = new Store.Recording { Id = s.NewRecordingId(), UserId = Store.Int(b["userId"]), Item = b["item"] as JsonObject ?? new JsonObject() };
                v.Recordings.Add(r);
                return new JsonObject { ["id"] = r.Id };
            });

            // nearmob?startPointX=&startPointY=&startPointZ=&num=: other users' recorded vehicles (the
            // asking device's own left out), nearest start point first, each with its latest recording.
            Get("nearmob", c =>
            {
                var me = s.UserByUuid(Uuid(c));
                double x = QueryNum(c, "startPointX"), y = QueryNum(c, "startPointY"), z = QueryNum(c, "startPointZ");
                Func<Store.Vehicle, double> distance = v =>
                {
                    var r = v.Recordings[v.Recordings.Count - 1].Item;
                    double dx = Store.Num(r["startPointX"]) - x, dy = Store.Num(r["startPointY"]) - y, dz = Store.Num(r["startPointZ"]) - z;
                    return dx * dx + dy * dy + dz * dz;
                };
                var near = s.Vehicles.Values.Where(v => v.Recordings.Count > 0 && (me == null || v.UserId != me.Id)).OrderBy(distance).ThenByDescending(v => v.Id);
                return s.VehicleList(Take(near, c), Store.Shape.Nearmob);
            });

            // rader?raderTypeId=T&num=N: everyone's vehicles, newest first; type 2 most reactions first.
            Get("rader", c =>
            {
                var all = s.Vehicles.Values.OrderByDescending(v => Query(c, "raderTypeId") == 2 ? s.AllCount(v) : 0).ThenByDescending(v => v.Id);
                return s.VehicleList(Take(all, c), Store.Shape.MyMobility);
            });

            // The family tree: the vehicle it was copied from (parentId) and the vehicles copied from it.
            Get("dna/{id:int}", c =>
            {
                Store.Vehicle v, parent;
                if (!s.Vehicles.TryGetValue(Id(c), out v)) return null;
                s.Vehicles.TryGetValue(Store.Int(v.Body["parentId"]), out parent);
                var children = s.Vehicles.Values.Where(k => Store.Int(k.Body["parentId"]) == v.Id)
                    .Select(k => (JsonNode)new JsonObject { ["childId"] = k.Id, ["childName"] = Store.Str(k.Body["name"]) });
                return new JsonObject
                {
                    ["item"] = new JsonObject
                    {
                        ["parentId"] = parent == null ? 0 : parent.Id, ["parentName"] = parent == null ? "" : Store.Str(parent.Body["name"]),
                        ["mobilityId"] = v.Id, ["mobilityName"] = Store.Str(v.Body["name"]), ["children"] = new JsonArray(children.ToArray()),
                    }
                };
            });

            // The vehicle's components: its core (category 0), parts (1) and action parts (2). The server
            // keeps no physical parameters for them, so those are 0.
            Get("component/{id:int}", c =>
            {
                Store.Vehicle v;
                if (!s.Vehicles.TryGetValue(Id(c), out v)) return null;
                var items = new JsonArray { Component(0, Store.Str(v.Body["corePartsName"]), 0) };
                foreach (var p in (v.Body["childPartsList"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                {
                    bool module = Store.Str(p["partsType"]) == "Module";
                    items.Add(Component(Store.Int(module ? p["moduleId"] : p["childPartsId"]), Store.Str(p["childPartsName"]), module ? 2 : 1));
                }
                return new JsonObject { ["items"] = items };
            });
        }

        Store.Vehicle VehicleOf(JsonNode id)
        {
            Store.Vehicle v;
            return s.Vehicles.TryGetValue(Store.Int(id), out v) ? v : null;
        }

        static IEnumerable<Store.Vehicle> Sorted(IEnumerable<Store.Vehicle> list, int sort)
        {
            return sort == 1 ? list.OrderByDescending(v => v.Id) : list.OrderBy(v => v.Id);
        }

        static IEnumerable<T> Take<T>(IEnumerable<T> list, HttpContext c)
        {
            int num = Query(c, "num");
            return num > 0 ? list.Take(num) : list;
        }

        static JsonObject Component(int id, string name, int category)
        {
            var parameter = new JsonObject();
            foreach (var key in new[] { "mass", "force", "bounce", "floatForce", "elasticitySpeed", "floatBounce", "floatFriction", "friction", "rotationSpeed" }) parameter[key] = 0;
            return new JsonObject { ["partsId"] = id, ["name"] = name, ["description"] = "", ["categoryId"] = category, ["parameter"] = parameter };
        }
    }
}
