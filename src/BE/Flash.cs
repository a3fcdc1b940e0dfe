using UnityEngine;
using System.Collections.Generic;

namespace BE
{
	/// <summary>
	/// An overdrive flash: flies from one platform to a connected one on an arc, semi-activates
	/// the tower there and jumps on while jumps remain.
	/// </summary>
	public class Flash : MonoBehaviour
	{
		Platform from;
		Platform to;
		int jumps;
		List<Platform> reached;
		float progress;

		/// <summary>
		/// reached: the platforms this chain has visited, null for a new chain.
		/// </summary>
		public void Init (Platform from, Platform to, int jumps, List<Platform> reached)
		{
			this.from = from;
			this.to = to;
			this.jumps = jumps;
			if (reached == null)
				reached = new List<Platform> { from };
			this.reached = reached;
			progress = 0;
			transform.position = from.transform.position;
		}

		void Update ()
		{
			progress += Time.deltaTime * OverdriveDefault.Instance.flashSpeed;
			if (progress < 1) {
				// Straight from->to, raised by a parabola that peaks at flashHeight halfway.
				Vector3 position = from.transform.position + (to.transform.position - from.transform.position) * progress;
				position.y += 4 * OverdriveDefault.Instance.flashHeight * progress * (1 - progress);
				transform.position = position;
				return;
			}

			transform.position = to.transform.position;
			Debug.Log ("Flash reached " + to.name);
			Overdrive overdrive = to.turret.GetComponent<Overdrive> ();
			if (overdrive != null)
				overdrive.SemiActivate ();
			reached.Add (to);

			if (jumps - 1 > 0) {
				foreach (Platform next in to.GetConnections ()) {
					if (next.IsActive && !reached.Contains (next)) {
						BEObjectPool.Spawn (OverdriveDefault.Instance.flash).GetComponent<Flash> ().Init (to, next, jumps - 1, reached);
					}
				}
			}
			BEObjectPool.Unspawn (gameObject);
		}
	}
}
