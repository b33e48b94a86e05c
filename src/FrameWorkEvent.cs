/*
 * Global static actions for framework milestones. Each starts as an empty delegate, so invoking
 * one with no subscribers does not throw.
 */
using UnityEngine;
using System;
public class FrameWorkEvent
{
    public FrameWorkEvent() { }

    public static Action CheckUpdateEnd = () => { };

    public static Action AfterSdkInit = () => { };

    public static Action GameOver = () => { };

    public static Action LoadLocalGameDataSuccess = () => { };

    public static Action StartNewGame = () => { };

    public static Action SwitchLanguage = () => { };
}
