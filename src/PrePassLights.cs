/*
 * Each frame, in edit mode too, gathers every Light in the scene and publishes their count,
 * positions and colors as global shader values.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Light))]
public class PrePassLights : MonoBehaviour
{
	private Light[] prePassLights;
	private Vector4[] prePassLightsColor;
	private Vector4[] prePassLightsPosition;

	void Update() 
	{
		prePassLights = FindObjectsOfType(typeof(Light)) as	Light[];

		if (prePassLights != null) 	{
			prePassLightsColor = new Vector4[prePassLights.Length];
			prePassLightsPosition = new Vector4[prePassLights.Length];
			for (var i=0 ; i<prePassLights.Length ;i++) 		{
				var l = prePassLights[i];
				prePassLightsColor[i] = l.GetComponent<Light>().color;
				// The color's alpha slot is overwritten with intensity, so shaders read rgb plus
				// intensity in w. Positions convert from Vector3 with w set to 0.
				prePassLightsColor[i][3] = l.GetComponent<Light>().intensity;
				prePassLightsPosition[i] = l.transform.position;
			}

			Shader.SetGlobalInt("prePassLightsCount", 
								prePassLights.Length);
			Debug.Log("prePassLightsCount = " + prePassLights.Length);
			Shader.SetGlobalVectorArray("prePassLights", 
										prePassLightsPosition);
			Shader.SetGlobalVectorArray("prePassLightsColor", 
										prePassLightsColor);
		}
	}
}
