/*
 * Wraps GameObject.Find in a try-style lookup and formats the current local time as a string.
 */
using System;
using UnityEngine;

public class PublicTool
{
    // ReSharper disable once InconsistentNaming
    public static bool FindGameObjectByPathFromRoot(string path, out Transform findResult)
    {
        // Find returns only active objects, so an inactive target gives false.
        var found = GameObject.Find(path);
        if (found != null)
        {
            findResult = found.transform;

            return true;
        }

        findResult = null;

        return false;
    }

    public static string GetCurrTime()
    {
        DateTime dateTime = DateTime.Now;
        dateTime = dateTime.ToLocalTime();

        return dateTime.ToString();
    }
}
