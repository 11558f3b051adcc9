/*
 * Declares PartsManager as an empty SingletonMonoBehaviour subclass with no members.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PartsManager : SingletonMonoBehaviour<PartsManager>
{
	
}
