// Stand-in for Unity's 2D physics: circle colliders, raycasts and trigger overlaps (the events are sent
// by UnityHost each frame). Unity can't run here; this does the geometry plainly.
using System;
using System.Linq;

namespace UnityEngine {

	public class Collider2D : Behaviour {
		public bool isTrigger;

		internal virtual float worldRadius {
			get { return 0; }
		}

		internal Vector2 center {
			get { return transform.position; }
		}

		internal bool overlaps(Collider2D other){
			return distance(center, other.center) < worldRadius + other.worldRadius;
		}

		internal static float distance(Vector2 a, Vector2 b){
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal override float worldRadius {
			get { return radius; }
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit){
			return hit.collider != null;
		}
	}

	public static class Physics2D {
		/// <summary>
		/// A zero direction is a point test (the collider whose centre is nearest, of those holding the
		/// point); otherwise the nearest collider the ray enters, leaving out those it starts in.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction){
			var colliders = UnityHost.components.OfType<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy);
			Collider2D best = null;
			float bestDistance = float.MaxValue;
			float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			foreach (Collider2D c in colliders) {
				float d = Collider2D.distance(origin, c.center);
				bool inside = d < c.worldRadius;
				if (length == 0) {
					if (!inside) {
						continue;
					}
				} else {
					if (inside) {
						continue;
					}
					// Distance along the ray to where it first enters the circle.
					float dx = c.center.x - origin.x, dy = c.center.y - origin.y;
					float along = (dx * direction.x + dy * direction.y) / length;
					float off2 = d * d - along * along;
					float r2 = c.worldRadius * c.worldRadius;
					if (along < 0 || off2 > r2) {
						continue;
					}
					d = along - (float)Math.Sqrt(r2 - off2);
				}
				if (d < bestDistance) {
					bestDistance = d;
					best = c;
				}
			}
			return new RaycastHit2D { collider = best };
		}
	}
}
