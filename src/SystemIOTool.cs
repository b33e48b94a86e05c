/*
 * Declares a class with no members, so it offers nothing to call.
 */
using UnityEngine;

public class SystemIOTool
{
}
