/*
 * Serializable pair of a string key and a UI Text reference.
 */
using System;
using UnityEngine.UI;

[Serializable]
public class LanguageSwitchItem
{
    public string StringKey;
    public Text TextUI;
}
