/*
 * Exposes an eCreateType's underlying integer value through the TypeNo extension.
 */
using DG.Tweening;
using MobiusNetwork.API;
using UnityEngine;

internal static class CreateTypeExtensions
{
	public static int TypeNo(this eCreateType type)
	{
		return (int)type;
	}
}
