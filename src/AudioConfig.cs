using System;

/// <summary>
/// An audio type and the configuration its sources take.
/// </summary>
[Serializable]
public class AudioConfig
{
    public AudioType AudioType;
    public AudioConfigurationSO Configuration;
}
