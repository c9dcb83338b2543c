/*
 * Contract for reading one solver field value at an x, z position.
 */
namespace IxdaRen.DynamicWaterSystem {
	public interface IDynamicWaterSolverFieldState {
		float GetFieldValue(float x, float z);
	}
}
