/*
 * Serializable entry naming the panels to show for a scene type and the panels UIChange leaves
 * untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UIObject
{
	public eSCENETYPE	SceneType;
	public bool			isDefault = false;
	public List< UIPanel> objs = new List< UIPanel>();
	public List<UIPanel> objs_ignore = new List<UIPanel>();
}
