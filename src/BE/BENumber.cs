/*
 * Shows a number that slides toward a clamped target. ChangeTo restarts the slide from the value
 * shown now, and Update moves it linearly in unscaled time and rewrites every registered Text with
 * the rounded value. Update must be called every frame for the texts to change.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

namespace BE
{
	/// <summary>
	/// A number shown in texts that runs to its target in unscaled time: a whole change takes
	/// 1/Speed seconds.
	/// </summary>
	public class BENumber
	{
		public enum IncType
		{
			VALUE
		}

		public float Speed = 1;

		double min;
		double max;
		double current;
		double target;
		double from;
		float elapsed;
		List<Text> texts = new List<Text> ();

		public BENumber (IncType type, double min, double max, double value)
		{
			this.min = min;
			this.max = max;
			current = target = from = Clamp (value);
		}

		double Clamp (double value)
		{
			return value < min ? min : (value > max ? max : value);
		}

		public void AddUIText (Text text)
		{
			texts.Add (text);
			text.text = Shown ();
		}

		public void ChangeTo (double value)
		{
			from = current;
			target = Clamp (value);
			elapsed = 0;
		}

		public void ChangeDelta (double delta)
		{
			ChangeTo (target + delta);
		}

		/// <summary>
		/// The shown value.
		/// </summary>
		public double Current ()
		{
			return current;
		}

		public double Target ()
		{
			return target;
		}

		public void Update ()
		{
			if (current != target) {
				elapsed += Time.unscaledDeltaTime;
				float t = elapsed * Speed;
				// With Speed 2, a change from 0 to 100 shows 50 after 0.25 seconds. Once t reaches
				// 1 it snaps exactly to 100.
				current = t >= 1 ? target : from + (target - from) * t;
			}
			foreach (Text text in texts)
				text.text = Shown ();
		}

		string Shown ()
		{
			return ((int)System.Math.Round (current)).ToString ();
		}
	}
}
