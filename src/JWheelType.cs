/*
 * All (3) equals Front (1) combined bitwise with Back (2).
 */
using UnityEngine;

public enum JWheelType {
	Front = 1,
	Back = 2,
	All = 3
};
