// Stand-in for the game's server: how requests are read and answered; the endpoints are in the *Api.cs files by area.
using System;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public partial class Api
    {
        const string Root = "/api/v1/";
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly WebApplication app;
        readonly Store s;

        delegate JsonObject Handler(HttpContext c, JsonObject body);

        Api(WebApplication app, Store s) { this.app = app; this.s = s; }

        public static void Map(WebApplication app, Store store, string dataDir)
        {
            var api = new Api(app, store);
            api.MapUsers();
            api.MapVehicles();
            api.MapModules();
            api.MapEvents();
            // The stand-in asset bundles that the preload downloads (text files naming their assets).
            app.MapGet("/assets/android/{name}", (string name) =>
            {
                string file = Path.Combine(dataDir, "android", name);
                if (Path.GetFileName(name) != name || !File.Exists(file)) return Results.NotFound();
                return Results.File(File.ReadAllBytes(file), "application/octet-stream");
            });
        }

        void Get(string path, Func<HttpContext, JsonObject> f)
        {
            app.MapGet(Root + path, (HttpContext c) => Answer(c, null, (cc, b) => f(cc)));
        }

        void Post(string path, Handler f)
        {
            app.MapPost(Root + path, async (HttpContext c) =>
            {
                string text = await new StreamReader(c.Request.Body).ReadToEndAsync();
                JsonObject body;
                try { body = string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text) as JsonObject; }
                catch (JsonException) { body = null; }
                if (body == null) return Error(400, "the body is not a JSON object");
                return Answer(c, body, f);
            });
        }

        // Every reply carries the top-level code and message (0 and "OK" unless the handler set them);
        // a handler's null is an unknown id: 404 with the error body that the client's ErrorModel reads.
        IResult Answer(HttpContext c, JsonObject body, Handler f)
        {
            JsonObject reply;
            lock (s.Lock)
            {
                // A request that names its user ties the device's UUID header to that user, so that
                // reaction/get and nearmob know who asks.
                var u = body == null ? null : s.UserOf(Store.Int(body["userId"]));
                if (u != null && !string.IsNullOrEmpty(Uuid(c))) u.Uuid = Uuid(c);
                reply = f(c, body);
                if (reply == null) return Error(404, "not found: " + c.Request.Path);
                if (!reply.ContainsKey("code")) reply["code"] = 0;
                if (!reply.ContainsKey("message")) reply["message"] = "OK";
                return Results.Text(reply.ToJsonString(Json), "application/json; charset=utf-8");
            }
        }

        static IResult Error(int status, string message)
        {
            var o = new JsonObject { ["error_code"] = status, ["error_message"] = message };
            return Results.Text(o.ToJsonString(Json), "application/json; charset=utf-8", null, status);
        }

        static string Uuid(HttpContext c) { return c.Request.Headers["UUID"].ToString(); }

        static int Id(HttpContext c, string key = "id") { return Int(c.Request.RouteValues[key] as string); }

        static int Query(HttpContext c, string key) { return Int(c.Request.Query[key].ToString()); }

        // Query numbers come in the client's culture format, so a decimal comma is read as a point.
        static double QueryNum(HttpContext c, string key)
        {
            double d;
            return double.TryParse(c.Request.Query[key].ToString().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        static int Int(string t)
        {
            int i;
            return int.TryParse(t, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
        }
    }
}
