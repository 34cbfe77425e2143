using UnityEngine;
using System.Collections;

public class csSoundManager : MonoBehaviour
{
    /// <summary>
    /// Max sound channel
    /// </summary>
    public int channelCount;
    /// <summary>
    /// Channles
    /// </summary>
    private System.Collections.Generic.IList<AudioSource> _channels;

	//사운드 클립을 인스펙터창 에서 여러개 등록해서 관리
	public AudioClip[] clips;
    /// <summary>
    /// Init
    /// </summary>
	public void Awake()
    {
        _channels = new System.Collections.Generic.List<AudioSource>();
        // One AudioSource per channel is added to this object, so at most channelCount sounds can
        // overlap.
        for (int i = 0; i < channelCount; ++i)
        {
            _channels.Add(gameObject.AddComponent<AudioSource>());
         
        }
    }

	//_channels를 반복 하면서 재생 끄기
    void Start()
    {
        foreach (var c in _channels)
        {
            c.playOnAwake = false;
        }
    }

	
	public void VolumeUp()
	{
		// Each press changes the volume by 0.2, and the bar's fill mirrors the stored value.
		csData.Inst.SfxVol += 0.2f;
		csGameController.Inst.sfxVolBarSpr.fillAmount = csData.Inst.SfxVol;
	}
	
	public void VolumeDown()
	{
		csData.Inst.SfxVol -= 0.2f;
		csGameController.Inst.sfxVolBarSpr.fillAmount = csData.Inst.SfxVol;
	}

    /// <summary>
    /// 소리 재생 메소드 
    /// </summary>
	/// 
	/// <param name="id">사운드 인덱스</param> 몇번째 사운드 인가.
    /// <param name="loop">반복 재생 여부</param>
    /// <param name="vol">음량볼륨</param> 음량
    public void PlaySound(int id, bool loop, float vol)        
    {
        if (csData.Inst.isSFXMute)
            return;

        var channel = FindChannel();
        // A looping clip keeps its channel busy until it is stopped, which lowers the number of
        // free channels.
        if (channel == -1)
            return;

		// 인덱스를 이용해서 사운드를 가져 오고 
		_channels[channel].clip = clips[id];
		// 반복, 음량등을 정하고 
		_channels[channel].loop = loop;
		_channels[channel].volume = vol;
		// 재생 한다.
		_channels[channel].Play();
    }
    
    public void AllStopSound()
	{             
        foreach (AudioSource chanel in _channels)
            chanel.Stop();
    }
	/// <summary>
	/// Returns the first channel that is not playing. When all channelCount channels are busy it
	/// returns -1, and PlaySound drops that sound.
	/// </summary>
	public int FindChannel()
	{
		for (int i = 0; i < channelCount; ++i)
		{
			if (_channels[i] != null && !_channels[i].isPlaying)
				return i;
       }
       return -1;
    }

    /// <summary>
    /// This mutes the channels instead of stopping them, so clips keep playing silently and their
    /// position is kept.
    /// </summary>
    public void StopSound()
    {
        foreach (AudioSource sound in _channels)
            sound.mute = true;
    }

    public void ResumeSound()
    {
        // Every channel is unmuted, also one that finished while muted, as PlaySound reuses it.
        foreach (AudioSource sound in _channels)
        {
            sound.mute = false;
        }
    }
}
