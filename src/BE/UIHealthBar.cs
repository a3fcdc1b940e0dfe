using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// A bar that follows its target at an offset.
	/// </summary>
	public class UIHealthBar : MonoBehaviour
	{
		public Slider Shield;
		public Transform target;
		public Vector3 offset;

		void Update ()
		{
			if (target != null)
				transform.position = target.position + offset;
		}
	}
}
