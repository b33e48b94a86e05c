/*
 * Static logging entry point whose Debug method has an empty body, so calls have no effect.
 */
using UnityEngine;

public class LogTool
{
    public static void Debug(string log)
    {
    }
}
