/*
 * A health bar subclass whose only addition is a Button reference.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace BE
{
	public class UIOverdriveBar : UIHealthBar
	{
		public Button Button;
	}
}
