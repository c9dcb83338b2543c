/*
 * Declares an abstract MonoBehaviour with no members of its own.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
	public abstract class DynamicWaterSolver : MonoBehaviour {
	}
}
