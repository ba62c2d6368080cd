/*
 * Serializable mute flag with BGM, voice and SE volumes, which Init resets to 1 and unmuted.
 */
using UnityEngine;

[System.Serializable]
public class SoundVolume
{
    public bool Mute;
    public float BGM = 1f;
    public float Voice = 1f;
    public float SE = 1f;

    public void Init()
    {
        BGM = 1f;
        Voice = 1f;
        SE = 1f;
        Mute = false;
    }
}
