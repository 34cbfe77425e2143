/*
 * Plays background music using the volume and mute setting kept in csData, and exposes itself
 * through a lazily found static instance.
 */
using UnityEngine;

public class csMusic : MonoBehaviour
{
    [SerializeField]
    AudioSource source;
    [SerializeField]
    AudioClip[] bgms;

    public static csMusic Inst
    {
        get
        {
            // The first access looks the component up in the scene and caches it; later accesses
            // reuse the cached one.
            if (inst == null) inst = (csMusic)FindObjectOfType(typeof(csMusic));
            return inst;
        }
    }

    void Start()
    {
        source.volume = csData.Inst.MscVol;
        if (!csData.Inst.isMscMute)
        {
            TurnOn();
        }
    }

    public void TurnOff()
    {
        source.Stop();
    }

    public void TurnOn()
    {
        if (csData.Inst.isMscMute)
            return;
        source.Play();
    }

    /// <summary>
    /// Each step changes MscVol by 0.2 and reads it back, so the source and the volume bar take
    /// whatever value csData holds.
    /// </summary>
    public void VolumeUp()
    {
        csData.Inst.MscVol += 0.2f;
        source.volume = csData.Inst.MscVol;
        csGameController.Inst.mscVolBarSpr.fillAmount = csData.Inst.MscVol;

    }

    public void VolumeDown()
    {
        csData.Inst.MscVol -= 0.2f;
        source.volume = csData.Inst.MscVol;
        csGameController.Inst.mscVolBarSpr.fillAmount = csData.Inst.MscVol;
    }

    public void ChangeBgm()
    {
        // Switches to the second clip; TurnOn still respects mute.
        source.clip = bgms[1];
        TurnOn();
    }

    private static csMusic inst;
}
