/*
 * Tweens either an object's local scale or its Graphic's alpha, in unscaled time. scale and alpha
 * add the component and take their start values then. Update waits out delay, eases progress and
 * writes the value, and the component destroys itself when the tween finishes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public enum BETweenMethod
	{
		linear,
		easeOut,
		easeOutBack
	}

	/// <summary>
	/// One tween of scale or alpha on its object, in unscaled time after the delay; removes itself
	/// when done.
	/// </summary>
	public class BETween : MonoBehaviour
	{
		public BETweenMethod method = BETweenMethod.linear;
		public float delay;

		float duration;
		float elapsed;
		bool isScale;
		Vector3 scaleFrom;
		Vector3 scaleTo;
		Graphic graphic;
		float alphaFrom;
		float alphaTo;

		public static BETween scale (GameObject go, float seconds, Vector3 from, Vector3 to)
		{
			BETween tw = go.AddComponent<BETween> ();
			tw.duration = seconds;
			tw.isScale = true;
			tw.scaleFrom = from;
			tw.scaleTo = to;
			go.transform.localScale = from;
			return tw;
		}

		public static BETween alpha (GameObject go, float seconds, float to)
		{
			BETween tw = go.AddComponent<BETween> ();
			tw.duration = seconds;
			tw.graphic = go.GetComponent<Graphic> ();
			tw.alphaFrom = tw.graphic.color.a;
			tw.alphaTo = to;
			return tw;
		}

		void Update ()
		{
			elapsed += Time.unscaledDeltaTime;
			if (elapsed < delay)
				return;
			// A zero duration jumps straight to the end value once the delay is over.
			float t = duration > 0 ? (elapsed - delay) / duration : 1;
			if (t > 1)
				t = 1;
			float e = Ease (t);
			if (isScale) {
				transform.localScale = scaleFrom + (scaleTo - scaleFrom) * e;
			} else {
				Color color = graphic.color;
				color.a = alphaFrom + (alphaTo - alphaFrom) * e;
				graphic.color = color;
			}
			if (t >= 1)
				Destroy (this);
		}

		const float back = 1.70158f;

		float Ease (float t)
		{
			float u = t - 1;
			switch (method) {
			case BETweenMethod.easeOut:
				return 1 - u * u;
			case BETweenMethod.easeOutBack:
				// Gives 0 at t=0 and 1 at t=1, overshooting above 1 in between before settling.
				return 1 + (back + 1) * u * u * u + back * u * u;
			default:
				return t;
			}
		}
	}
}
