using UnityEngine;
using System.Collections.Generic;

namespace BE
{
	/// <summary>
	/// A build place; overdrive flashes jump along its connections.
	/// </summary>
	public class Platform : MonoBehaviour
	{
		public List<Platform> connections = new List<Platform> ();
		public BETurret turret;

		/// <summary>
		/// True while an active tower stands on it.
		/// </summary>
		public bool IsActive {
			get {
				return turret != null && turret.gameObject.activeInHierarchy;
			}
		}

		public IEnumerable<Platform> GetConnections ()
		{
			return connections;
		}
	}
}
