/*
 * Extension shortcuts that reach a component or a child through the object's transform or
 * GetComponent; the Component overloads act on the component's own GameObject, and GetChildren
 * walks the hierarchy with the recursive _AddDescendants helper.
 */
using System.Collections.Generic;
using UnityEngine;

// Component and hierarchy helpers on GameObject and Component.
public static class GameObjectExtensions
{
	public static bool HasComponent<T>(this GameObject self) where T : Component
	{
		return self.GetComponent<T>() != null;
	}

	public static bool HasComponent<T>(this Component self) where T : Component
	{
		return self.GetComponent<T>() != null;
	}

	/// <summary>
	/// Destroy is deferred until the end of the current frame, so HasComponent can still report the
	/// component until then; the Immediate variants remove it at once.
	/// </summary>
	public static void RemoveComponent<T>(this GameObject self) where T : Component
	{
		T component = self.GetComponent<T>();
		if (component != null)
		{
			Object.Destroy(component);
		}
	}

	public static void RemoveComponentImmediate<T>(this GameObject self) where T : Component
	{
		T component = self.GetComponent<T>();
		if (component != null)
		{
			Object.DestroyImmediate(component);
		}
	}

	public static void RemoveComponentImmediate<T>(this Component self) where T : Component
	{
		self.gameObject.RemoveComponentImmediate<T>();
	}

	public static Transform GetChild(this GameObject self, int index)
	{
		return self.transform.GetChild(index);
	}

	public static Transform GetChild(this Component self, int index)
	{
		return self.transform.GetChild(index);
	}

	// Every descendant, depth first, inactive ones too; not the object itself.
	public static GameObject[] GetChildren(this GameObject self)
	{
		List<GameObject> children = new List<GameObject>();
		_AddDescendants(self.transform, children);
		return children.ToArray();
	}

	// The direct children only.
	public static GameObject[] GetChildrenWithoutGrandchildren(this GameObject self)
	{
		Transform t = self.transform;
		// An object with no children gives an empty array, not null.
		GameObject[] children = new GameObject[t.childCount];
		for (int i = 0; i < children.Length; i++)
		{
			children[i] = t.GetChild(i).gameObject;
		}
		return children;
	}

	// The parent's GameObject, or null for a root object.
	public static GameObject GetParent(this GameObject self)
	{
		Transform parent = self.transform.parent;
		return parent != null ? parent.gameObject : null;
	}

	/// <summary>
	/// Pre-order by sibling index: each child is added before its own children, so for A with
	/// children B (holding C) and D the result is B, C, D.
	/// </summary>
	static void _AddDescendants(Transform t, List<GameObject> list)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			list.Add(child.gameObject);
			_AddDescendants(child, list);
		}
	}
}
