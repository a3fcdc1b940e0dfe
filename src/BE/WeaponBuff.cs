using System;

namespace BE
{
	/// <summary>
	/// One stat change on a tower; Owner is whoever added it, so it can take its own buffs back.
	/// </summary>
	[Serializable]
	public class WeaponBuff
	{
		public enum Stat
		{
			overdriveSpeed
		}

		public Stat stat;
		public float value;
		[NonSerialized]
		public object Owner;
	}
}
