/*
 * Contract for reading a water level at a point, given as Vector3, x/y/z, or x/z.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
	public interface IDynamicWaterFieldState {
		float GetWaterLevel(Vector3 position);
		float GetWaterLevel(float x, float y, float z);
		float GetWaterLevel(float x, float z);
	}
}
