using UnityEngine;

namespace BE
{
	/// <summary>
	/// A path of the map; its line stays hidden until wave visibleFromWave ends (0: shown at once).
	/// </summary>
	public class BEPath : MonoBehaviour
	{
		public int visibleFromWave;
	}
}
