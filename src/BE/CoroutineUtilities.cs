/*
 * Yields once per frame until the given number of real seconds has passed, unaffected by
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



namespace BE
{
	public static class CoroutineUtilities {
		
		public static IEnumerator WaitForRealTime(float delay)
		{
			while(true) {
				float pauseEndTime = Time.realtimeSinceStartup + delay;
				while (Time.realtimeSinceStartup < pauseEndTime){
					yield return 0;
				}
				break;
			}
		}
	}
}
