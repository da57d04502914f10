/*
 * Keeps one static flag, with no behaviour of its own.
 */
using UnityEngine;

public class Walk : MonoBehaviour {

	public static bool jelhodanje;
}
