/*
 * Turns the arrow object on and moves it to a world position; hiding only deactivates it and keeps
 * the last position.
 */
using UnityEngine;

namespace BE
{
	/// <summary>
	/// The tutorial's pointing arrow.
	/// </summary>
	public class TutorialAutoArrow : MonoBehaviour
	{
		public GameObject arrow;

		public void ShowArrow (Vector3 position)
		{
			arrow.SetActive (true);
			arrow.transform.position = position;
		}

		public void HideArrow ()
		{
			arrow.SetActive (false);
		}
	}
}
