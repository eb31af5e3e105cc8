/*
 * Base for the audio singletons. A subclass sets the source count, default volume, loop flag and
 * resource folder, then calls Init. Init adds an AudioListener if there is none, creates that many
 * AudioSources and indexes every clip in the folder by its name. Start copies the mute setting
 * from UserData and subscribes SetIsMute to later changes. ChangePitch applies one pitch to every
 * source.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager<T> : SingletonMonoBehaviour<T> where T : MonoBehaviourWithInit
{
	protected string _nextAudioName = default;
	protected bool _isMute = default;

	protected int _audioSourceNum = default;
	protected float _volumeDefult = default;
	protected bool _isLoop = default;
	protected string _audioDirectoryPath = default;
	protected float _pitch = 1.0f;

	protected List<AudioSource> _audioSourceList = new List<AudioSource>();
	protected Dictionary<string, AudioClip> _audoClipDic = new Dictionary<string, AudioClip>();

	protected override void Init()
	{
		base.Init();

		if (!gameObject.GetComponent<AudioListener>())
		{
			gameObject.AddComponent<AudioListener>();
		}

		// The subclass must assign these fields before calling base.Init, because the loop reads
		// them; a count of 0 creates no sources.
		for (var i = 0; i < _audioSourceNum; i++)
		{
			var bgmAudioSource = gameObject.AddComponent<AudioSource>();
			bgmAudioSource.playOnAwake = false;
			bgmAudioSource.volume = _volumeDefult;
			bgmAudioSource.loop = _isLoop;
			_audioSourceList.Add(bgmAudioSource);
		}

		var audioClips = Resources.LoadAll(_audioDirectoryPath);

		// The foreach casts each loaded asset to AudioClip, so the folder must hold only audio
		// clips.
		foreach (AudioClip clip in audioClips)
		{
			// Clips that share a name overwrite each other, so the last one loaded is kept.
			_audoClipDic[clip.name] = clip;
		}
	}

	protected virtual void Start()
	{
		_isMute = UserData.IsMute;
		UserData.OnChangeMuteSetting += SetIsMute;
	}

	protected virtual void SetIsMute(bool isMute)
	{
		_isMute = isMute;
	}

	public virtual void ChangePitch(float pitch)
	{
		// An unchanged pitch returns early, so the sources are not touched.
		if (_pitch == pitch)
		{
			return;
		}

		_pitch = pitch;

		foreach (var au in _audioSourceList)
		{
			au.pitch = pitch;
		}
	}
	
	protected virtual bool IsBGM()
	{
		return true;
	}
}
