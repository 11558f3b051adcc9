// Stand-in for the game's server: encounters, mini-game results and champions, medals and reactions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Api
    {
        // The medal id of an event championship (the client's first tier of event-champion medals).
        const int ChampionPrize = 10;

        void MapEvents()
        {
            // {encountMobilityId, userId}: the user met that vehicle; it counts on the vehicle's
            // encounter list and gives the user a point (see the rank rule in Store).
            Post("encount", (c, b) =>
            {
                var u = s.UserOf(Store.Int(b["userId"]));
                var v = VehicleOf(b["encountMobilityId"]);
                if (u == null || v == null) return null;
                u.Points += 1;
                v.Encounters.Add(new JsonObject { ["encountUserId"] = u.Id, ["point"] = 1, ["encountTime"] = Store.Date(DateTime.Now) });
                return s.RankReply(u);
            });

            // {mobilityId, point, time, score, eventId}: a mini-game result (event 100: the tutorial's
            // encounter). prizedMasterId is the championship medal when the result takes first place
            // in an event with a champion list (the mini-games 1-3), else 0.
            Post("eventhistory", (c, b) =>
            {
                var v = VehicleOf(b["mobilityId"]);
                if (v == null) return null;
                var r = new Store.Result { MobilityId = v.Id, EventId = Store.Int(b["eventId"]), Point = Store.Int(b["point"]), Time = Store.Num(b["time"]), Score = Store.Num(b["score"]), Date = DateTime.Now };
                bool first = r.EventId >= 1 && r.EventId <= 3 && Champions(r.EventId).All(x => Better(r, x));
                s.Results.Add(r);
                var owner = s.UserOf(v.UserId);
                if (owner != null) owner.Points += 1 + r.Point;
                var reply = s.RankReply(owner);
                reply["prizedMasterId"] = first ? ChampionPrize : 0;
                return reply;
            });

            Post("prized", (c, b) =>
            {
                var v = VehicleOf(b["mobilityId"]);
                if (v == null) return null;
                int prize = Store.Int(b["prizedMasterId"]);
                if (!v.Prizes.Contains(prize)) v.Prizes.Add(prize);
                return new JsonObject();
            });

            // champion/{eventId}: each vehicle's best result in that event, best first, ten at most.
            Get("champion/{id:int}", c =>
            {
                int eventId = Id(c), place = 0;
                var items = new JsonArray();
                foreach (var r in Champions(eventId).Take(10))
                {
                    var v = s.Vehicles[r.MobilityId];
                    var owner = s.UserOf(v.UserId);
                    var country = owner == null ? null : s.Countries.OfType<JsonObject>().FirstOrDefault(k => Store.Int(k["countryNo"]) == owner.CountryNo);
                    items.Add(new JsonObject
                    {
                        ["prizedMasterId"] = ++place == 1 ? ChampionPrize : 0, ["event"] = EventName(eventId),
                        ["point"] = r.Point, ["time"] = r.Time, ["score"] = r.Score, ["prizedDate"] = Store.Date(r.Date),
                        ["userName"] = owner == null ? "" : owner.Name, ["country"] = country == null ? "" : Store.Str(country["countryName"]),
                        ["rank"] = Store.RankOf(owner == null ? 0 : owner.Points).Name,
                        ["mobility"] = s.VehicleItem(v, Store.Shape.Champion),
                    });
                }
                return new JsonObject { ["items"] = items };
            });

            // reaction/get/{mobilityId}: the reaction count and the asking device's own reactions.
            Get("reaction/get/{id:int}", c =>
            {
                Store.Vehicle v;
                if (!s.Vehicles.TryGetValue(Id(c), out v)) return null;
                var me = s.UserByUuid(Uuid(c));
                return ReactionReply(v, me == null ? 0 : me.Id);
            });

            // {reactions:[{reactionType, flg}], mobilityId, userId}: flg 1 sets, 0 clears the user's reaction.
            Post("reaction/new", (c, b) =>
            {
                var v = VehicleOf(b["mobilityId"]);
                if (v == null) return null;
                int user = Store.Int(b["userId"]);
                HashSet<string> mine;
                if (!v.Reactions.TryGetValue(user, out mine)) v.Reactions[user] = mine = new HashSet<string>();
                foreach (var r in (b["reactions"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                {
                    string type = Store.Str(r["reactionType"]);
                    if (Store.Int(r["flg"]) != 0) mine.Add(type); else mine.Remove(type);
                }
                if (mine.Count == 0) v.Reactions.Remove(user);
                return ReactionReply(v, user);
            });
        }

        JsonObject ReactionReply(Store.Vehicle v, int user)
        {
            HashSet<string> mine;
            v.Reactions.TryGetValue(user, out mine);
            var yours = Store.ReactionTypes.Where(t => mine != null && mine.Contains(t)).Select(t => (JsonNode)t);
            return new JsonObject { ["allCount"] = s.AllCount(v), ["yourReactions"] = new JsonArray(yours.ToArray()) };
        }

        // Each existing vehicle's best result in the event, best first.
        IEnumerable<Store.Result> Champions(int eventId)
        {
            return s.Results.Where(r => r.EventId == eventId && s.Vehicles.ContainsKey(r.MobilityId))
                .GroupBy(r => r.MobilityId).Select(g => g.Aggregate((a, x) => Better(x, a) ? x : a))
                .OrderBy(r => eventId == 3 ? -r.Score : r.Time).ThenBy(r => r.Date);
        }

        // Events 1 (time attack) and 2 (carrying the ball) count the time, lower is better; event 3
        // (fruits) counts the score, higher is better.
        static bool Better(Store.Result a, Store.Result b)
        {
            return a.EventId == 3 ? a.Score > b.Score : a.Time < b.Time;
        }

        // The event names that the client's podium compares (ApiChampionManager).
        static string EventName(int eventId)
        {
            return eventId == 1 ? "TimeAttack!" : "EVENT" + eventId;
        }
    }
}
