/*
 * Serializable data holders for a my-page mobilmo entry and its reaction tallies.
 */
using BestHTTP;
using System;
using UnityEngine; 
using System.Collections.Generic;
[Serializable]
public class MyPageMobilmoItem {
	public string Name;
	public string Description;
	public GameObject Obj;
	public int Id;
	public int SelectNo;
	public int ReactionAll;
	public int Prized;

	public int UsedPartsCount;
	/// <summary>
	/// Both lists start empty rather than null, so callers can add to them without a null check.
	/// </summary>
	public List<ReactionList> ReactionList = new List<ReactionList>();
	public List<int> PrizedMasterIdList = new List<int>();
}
public class ReactionList
{
	public string ReactionTypeList;
	public int ReactionCount;
}
