/*
 * Plays background music on one looping source at full volume, loaded from Audio/BGM, and attaches
 * AutoBGMSwitcher after setup. PlayBGM remembers the requested name even while muted, so unmuting
 * can start it again. FadeOutBGM only sets a flag. Update then lowers the volume each frame, stops
 * the track at zero and plays any queued track.
 */
using UnityEngine;

public class BGMManager : AudioManager<BGMManager>
{
	private string _lastBGMName = string.Empty;
	
	protected override void Init()
	{
		// These values must be set before base.Init, which reads them to create the single source.
		_audioDirectoryPath = "Audio/BGM";
		_audioSourceNum = 1;
		_volumeDefult = 1f;
		_isLoop = true;

		base.Init();

		gameObject.AddComponent<AutoBGMSwitcher>();
	}

	private bool _isFadeOut = false;
	private void Update()
	{
		if (!_isFadeOut)
		{
			return;
		}

		// Volume falls by 0.9 per second, so a fade from 1 lasts about 1.1 s.
		_audioSourceList[0].volume -= Time.deltaTime * 0.9f;
		if (_audioSourceList[0].volume <= 0)
		{
			StopBGM();
			if (!string.IsNullOrEmpty(_nextAudioName))
			{
				PlayBGM(_nextAudioName);
			}
		}
	}

	public void ChangeLoop(bool isLoop)
	{
		_audioSourceList[0].loop = isLoop;
	}

	//指定したBGMを再生
	public void PlayBGM(string bgmName)
	{
		if (string.IsNullOrEmpty(bgmName))
		{
			Debug.LogWarning("BGM名空です。");
			return;
		}

		if (!_audoClipDic.ContainsKey(bgmName))
		{
			Debug.LogWarning(bgmName + "という名前のBGMがありません");
			return;
		}

		// The name is stored before the mute check, so SetIsMute(false) can resume it.
		_lastBGMName = bgmName;

		if (_isMute)
		{
			return;
		}

		// A request for the clip that is already playing neither restarts it nor resets the
		// volume.
		if (_audioSourceList[0].isPlaying && _audioSourceList[0].clip.name == bgmName)
		{
			return;
		}
		// A new track cancels any fade in progress and drops its queued follow-up.
		_isFadeOut = false;
		_audioSourceList[0].volume = _volumeDefult;
		_nextAudioName = string.Empty;

		_audioSourceList[0].clip = _audoClipDic[bgmName];
		_audioSourceList[0].Play();
	}

	//BGM停止
	public void StopBGM()
	{
		_audioSourceList[0].Stop();
		_audioSourceList[0].volume = _volumeDefult;
		_isFadeOut = false;
	}

	// BGMフェードアウト
	public void FadeOutBGM(string nextBGMName = "")
	{
		_isFadeOut = true;
		_nextAudioName = nextBGMName;
	}

	public void Pause()
	{
		_audioSourceList[0].Pause();
		_audioSourceList[0].volume = _volumeDefult;
		_isFadeOut = false;
	}

	public void Resume()
	{
		_audioSourceList[0].UnPause();
	}

	protected override void SetIsMute(bool isMute)
	{
		base.SetIsMute(isMute);
		if (isMute)
		{
			StopBGM();
		}
		else
		{
			PlayBGM(_lastBGMName);
		}
	}
	
	protected override bool IsBGM()
	{
		return true;
	}
}
