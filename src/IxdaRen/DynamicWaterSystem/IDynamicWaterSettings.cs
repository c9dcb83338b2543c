/*
 * Combines both water interfaces with grid size, node size, solver, mesh and obstruction options,
 * resolution and speed limits, and a separate plane collider.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
	public interface IDynamicWaterSettings : IDynamicWaterFieldState, IDynamicWaterFluidVolume {
		Vector2Int GridSize { get; }
		float NodeSize { get; }
		DynamicWaterSolver Solver { get; }
		/// <summary>
		/// These three flags repeat IDynamicWaterMeshSettings members by name, but this interface
		/// does not inherit from it.
		/// </summary>
		bool CalculateNormals { get; }
		bool UseFastNormals { get; }
		bool SetTangents { get; }
		bool UseObstructions { get; }
		int ObstructionDataErosion { get; }
		bool MeshBakeObstructionData { get; }

		int MaxResolution();
		float MaxSpeed();

		BoxCollider PlaneCollider { get; }
	}
}
