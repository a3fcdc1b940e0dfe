using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace BE
{
	/// <summary>
	/// Shows the mission's briefing messages one at a time, in order from 0, on one panel.
	/// </summary>
	public class MessageController : MonoBehaviour
	{
		public BriefingMessage[] messages;
		public GameObject messagePanel;
		public Text messageText;

		/// <summary>
		/// Number of the message on the panel, -1 when none is shown.
		/// </summary>
		public int shown = -1;
		HashSet<int> ended = new HashSet<int> ();

		void Start ()
		{
			ShowNext (-1);
		}

		/// <summary>
		/// Shows message n whatever its type, even if it ended before.
		/// </summary>
		public void ShowMessage (int n)
		{
			shown = n;
			BriefingMessage message = messages [n];
			string text = message.textVariants [Random.Range (0, message.textVariants.Length)];
			messagePanel.SetActive (true);
			messageText.text = text;
			Debug.Log ("Message " + n + ": " + text);
			// The scene wires it, e.g. to the mission's setWaitEvent.
			if (message.triggerEvent != null)
				message.triggerEvent.Invoke ();
		}

		/// <summary>
		/// The panel's button: only a tap or an onDemand message closes on tap.
		/// </summary>
		public void OnTap ()
		{
			if (shown >= 0 && messages [shown].type != BriefingTypeEnum.waitEvent)
				Close (shown);
		}

		/// <summary>
		/// The mission ends the shown message, whatever its type.
		/// </summary>
		public void EndTuttorialEvent ()
		{
			if (shown >= 0)
				Close (shown);
		}

		public void SetEndByNumber (int n)
		{
			if (n == shown)
				Close (n);
			else
				ended.Add (n);
		}

		void Close (int n)
		{
			ended.Add (n);
			shown = -1;
			messagePanel.SetActive (false);
			if (MissionEvents.instance != null)
				MissionEvents.instance.setEventDone ("Message" + n + "_complite");
			// Nothing follows an onDemand message.
			if (messages [n].type != BriefingTypeEnum.onDemand)
				ShowNext (n);
		}

		/// <summary>
		/// Shows the first message after n that has not ended and is not onDemand, if any.
		/// </summary>
		void ShowNext (int n)
		{
			for (int i = n + 1; i < messages.Length; i++) {
				if (!ended.Contains (i) && messages [i].type != BriefingTypeEnum.onDemand) {
					ShowMessage (i);
					return;
				}
			}
		}
	}
}
