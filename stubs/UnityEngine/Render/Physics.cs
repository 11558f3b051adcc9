// Stand-in for the game engine (UnityEngine): Physics queries (rays tested against the colliders' shapes) and contact messages.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            if (ray.direction.sqrMagnitude == 0f) return false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // There is no global queriesHitTriggers setting here, so UseGlobal always hits
                // triggers. Unity does the same with its default setting.
                if (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) continue;
                Shape s;
                float d;
                Vector3 n;
                if (!c.GetShape(out s) || !s.Raycast(ray, out d, out n) || d > maxDistance) continue;
                if (!found || d < hitInfo.distance) { hitInfo = new RaycastHit(c, ray.GetPoint(d), n, d); found = true; }
            }
            return found;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        // Enabled colliders on active objects in the scene.
        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            }
            return list;
        }

        // Contacts: after each fixed step the pairs that began, went on or stopped overlapping get
        // the engine's trigger or collision messages.
        class Contact { public bool trigger; public Vector3 point, normal; }

        class PairComparer : IEqualityComparer<KeyValuePair<Collider, Collider>>
        {
            public bool Equals(KeyValuePair<Collider, Collider> x, KeyValuePair<Collider, Collider> y)
            {
                return ReferenceEquals(x.Key, y.Key) && ReferenceEquals(x.Value, y.Value) || ReferenceEquals(x.Key, y.Value) && ReferenceEquals(x.Value, y.Key);
            }

            public int GetHashCode(KeyValuePair<Collider, Collider> p) { return RuntimeHelpers.GetHashCode(p.Key) ^ RuntimeHelpers.GetHashCode(p.Value); }
        }

        static Dictionary<KeyValuePair<Collider, Collider>, Contact> touching = new Dictionary<KeyValuePair<Collider, Collider>, Contact>(new PairComparer());
        static bool registered;

        internal static void Init()
        {
            if (registered) return;
            registered = true;
            Player.AddFixedHook(Step);
        }

        /// <summary>
        /// Only finds contacts and sends messages. Unlike Unity's physics step, no body is moved,
        /// pushed apart or pulled by gravity.
        /// </summary>
        static void Step()
        {
            List<Collider> cs = Colliders();
            int n = cs.Count;
            Shape[] shapes = new Shape[n];
            Vector3[] min = new Vector3[n], max = new Vector3[n];
            Rigidbody[] bodies = new Rigidbody[n];
            bool[] bodied = new bool[n];
            List<int> order = new List<int>();
            for (int i = 0; i < n; i++)
            {
                if (!cs[i].GetShape(out shapes[i])) continue;
                Bounds b = shapes[i].bounds;
                min[i] = b.min; max[i] = b.max;
                bodies[i] = cs[i].attachedRigidbody;
                bodied[i] = bodies[i] != null;
                order.Add(i);
            }
            order.Sort((x, y) => min[x].x.CompareTo(min[y].x));
            var now = new Dictionary<KeyValuePair<Collider, Collider>, Contact>(new PairComparer());
            for (int oi = 0; oi < order.Count; oi++)
            {
                int i = order[oi];
                Vector3 a0 = min[i], a1 = max[i];
                for (int oj = oi + 1; oj < order.Count; oj++)
                {
                    int j = order[oj];
                    if (min[j].x > a1.x) break;
                    if (!bodied[i] && !bodied[j] || min[j].y > a1.y || max[j].y < a0.y || min[j].z > a1.z || max[j].z < a0.z) continue;
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ReferenceEquals(ra, rb)) continue;
                    bool trigger = cs[i].isTrigger || cs[j].isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    if (Jointed(ra, rb) || Jointed(rb, ra)) continue;
                    Vector3 pa, pb;
                    if (!Shape.Overlap(shapes[i], shapes[j], out pa, out pb)) continue;
                    // The normal points from the first collider to the second; the point lies between their surfaces.
                    Vector3 d = pb - pa, normal = d.sqrMagnitude > 1e-12f ? d.normalized : Vector3.up;
                    Vector3 point = (pa + normal * shapes[i].r + pb - normal * shapes[j].r) * 0.5f;
                    now[new KeyValuePair<Collider, Collider>(cs[i], cs[j])] = new Contact { trigger = trigger, point = point, normal = normal };
                }
            }
            var live = new HashSet<Collider>(cs, ReferenceEqualityComparer.Instance);
            var before = touching;
            touching = now;
            // A pair whose collider was destroyed, disabled or deactivated is dropped without a message.
            foreach (var p in before)
                if (!now.ContainsKey(p.Key) && live.Contains(p.Key.Key) && live.Contains(p.Key.Value)) SendPair(p.Key, p.Value, "Exit");
            foreach (var p in now) SendPair(p.Key, p.Value, before.ContainsKey(p.Key) ? "Stay" : "Enter");
        }

        // Bodies held together by a joint do not collide (the engine's default).
        static bool Jointed(Rigidbody a, Rigidbody b)
        {
            if (a == null || b == null) return false;
            foreach (Joint j in a.GetComponents<Joint>()) if (ReferenceEquals(j.connectedBody, b)) return true;
            return false;
        }

        static void SendPair(KeyValuePair<Collider, Collider> pair, Contact c, string phase)
        {
            Send(pair.Key, pair.Value, c.trigger, phase, c.point, -c.normal);
            Send(pair.Value, pair.Key, c.trigger, phase, c.point, c.normal);
        }

        // To the collider's object, and to its body's object when that is another (a parent).
        static void Send(Collider self, Collider other, bool trigger, string phase, Vector3 point, Vector3 normal)
        {
            if (self == null || other == null) return;
            object arg = other;
            if (!trigger)
            {
                Rigidbody mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
                Vector3 v = (mine != null ? mine.velocity : Vector3.zero) - (theirs != null ? theirs.velocity : Vector3.zero);
                // Gives one contact point per pair, where Unity can report several for one
                // collision. An exit carries none.
                ContactPoint[] contacts = phase == "Exit" ? new ContactPoint[0] : new[] { new ContactPoint(point, normal, self, other) };
                arg = new Collision(other, contacts, v);
            }
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            GameObject go = self.gameObject;
            Rigidbody body = self.attachedRigidbody;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != go && body.gameObject != null) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
