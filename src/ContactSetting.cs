/*
 * Serializable holder for a contact form's email, nickname and message text.
 */
using UnityEngine;
using BestHTTP;
using System;
using MiniJSON;

[Serializable]
public class ContactSetting
{
	public string Email;
	public string NickName;
	public string Text;
}
