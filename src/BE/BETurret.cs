using UnityEngine;
using System.Collections.Generic;

namespace BE
{
	/// <summary>
	/// A tower on a platform, with the buffs it has now.
	/// </summary>
	public class BETurret : MonoBehaviour
	{
		public Platform platform;
		public int Type;
		public List<WeaponBuff> buffs = new List<WeaponBuff> ();

		public void AddBuff (WeaponBuff buff)
		{
			buffs.Add (buff);
			Debug.Log (name + " buff +" + buff.stat + " " + buff.value);
		}

		/// <summary>
		/// Removes every buff that owner added.
		/// </summary>
		public void RemoveBuff (object owner)
		{
			for (int i = buffs.Count - 1; i >= 0; i--) {
				if (buffs [i].Owner == owner) {
					Debug.Log (name + " buff -" + buffs [i].stat + " " + buffs [i].value);
					buffs.RemoveAt (i);
				}
			}
		}
	}
}
