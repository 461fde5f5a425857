/*
 * Holds moneyAll, one static int that all scripts share, zero until set.
 */
using UnityEngine;

public class StatisticsAll : MonoBehaviour {

	public static int moneyAll;
}
