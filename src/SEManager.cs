/*
 * Plays sound effects on 30 non-looping sources loaded from Audio/SE. PlaySE checks the name, then
 * plays the sound at once or after a delay. Playback takes the first idle source and sets its
 * pitch, clip and volume. When all 30 sources are busy, the sound is dropped.
 */
using UnityEngine;

public class SEManager : AudioManager<SEManager>
{

	protected override void Init()
	{
		_audioDirectoryPath = "Audio/SE";
		_audioSourceNum = 30;
		_volumeDefult = 1f;
		_isLoop = false;

		base.Init();
	}

	//指定したSEを再生
	public void PlaySE(string seName, float delay = 0, float pitch = 1, float volume = 1)
	{
		if (string.IsNullOrEmpty(seName))
		{
			Debug.Log("SE名空です。");
			return;
		}

		if (!_audoClipDic.ContainsKey(seName))
		{
			Debug.Log(seName + "という名前のSEがありません");
			return;
		}

		if (delay == 0)
		{
			PlayDelaySE(seName, pitch, volume);
			return;
		}

		StartCoroutine(this.DelayMethod(delay, PlayDelaySE, seName, pitch, volume));
	}

	private void PlayDelaySE(string seName, float pitch, float volume)
	{
		// Mute is checked when the sound plays, so a delayed sound is skipped if mute turns on
		// during the wait.
		if (_isMute)
		{
			return;
		}

		foreach (var se in _audioSourceList)
		{
			if (se.isPlaying)
			{
				continue;
			}

			Play(se, pitch, volume, seName);
			return;
		}
	}

	private void Play(AudioSource seSource, float pitch, float volume, string seName)
	{
		// The per-call pitch replaces any pitch that ChangePitch set on this source.
		seSource.pitch = pitch;
		seSource.clip = _audoClipDic[seName];
		seSource.volume = volume;
		seSource.Play();
		return;
	}

	//指定したSE停止
	public void StopSE(string seName)
	{
		foreach (var se in _audioSourceList)
		{
			// A source that has never played has no clip, so it is skipped.
			if(!se.clip)
			{
				continue;
			}

			if (se.clip.name == seName)
			{
				se.Stop();
			}
		}
	}

	protected override bool IsBGM()
	{
		return false;
	}
}
