using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name. There are no clips here: it keeps which sounds play and
/// whether the music is paused.
/// </summary>
public class AudioManger : MonoSingletonBase<AudioManger>
{
    public enum SoundName
    {
        ButtonClick,
        CloseBtClick,
        CashMachine,
        Get,
        Magnet,
        Blink,
        BattleHeigh,
        CarHorn,
        BusHorn,
        CountDown,
        FireWorkLoop,
        AotemanModelBox,
        AotemanSayFive,
        AotemanSaySix,
    }

    [HideInInspector]
    public HashSet<string> playingSounds = new HashSet<string>();

    [HideInInspector]
    public bool isMusicPaused;

    public void PlaySound(SoundName name)
    {
        PlaySoundByName(name.ToString());
    }

    public void StopSound(SoundName name)
    {
        StopSoundByName(name.ToString());
    }

    public void PlaySoundByName(string name)
    {
        playingSounds.Add(name);
    }

    public void StopSoundByName(string name)
    {
        playingSounds.Remove(name);
    }

    public void PauseMusic()
    {
        isMusicPaused = true;
    }

    public void UnPauseMusic()
    {
        isMusicPaused = false;
    }
}
