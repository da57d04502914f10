/*
 * Keeps five static numbers and one static flag, with no behaviour of its own.
 */
using UnityEngine;

public class Move : MonoBehaviour {

	public static float visinaobj;
	public static float velicinaobj;
	public static float trenutnavelicinaobj;
	public static int kojigumb;
	public static int tutfaza;
	public static bool jelmove;
}
