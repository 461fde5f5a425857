/*
 * Extends PlayerJS with Crouch_Bool, one static flag shared by all instances.
 */
using UnityEngine;

[System.Serializable]
public class PlayerRelativeControl : PlayerJS
{
	public static bool Crouch_Bool;
}
