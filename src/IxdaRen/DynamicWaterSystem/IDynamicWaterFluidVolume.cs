/*
 * Adds a transform, 2D size, density, box collider and splash creation to the water-level query.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
	public interface IDynamicWaterFluidVolume : IDynamicWaterFieldState {
		Transform transform { get; }
		Vector2 Size { get; }
		float Density { get; }
		BoxCollider Collider { get; }
		void CreateSplash(Vector3 center, float radius, float force);
	}
}
