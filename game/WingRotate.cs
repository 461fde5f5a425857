/*
 * A serializable behaviour that declares no members of its own.
 */
using UnityEngine;

[System.Serializable]
public class WingRotate : MonoBehaviour
{
}
