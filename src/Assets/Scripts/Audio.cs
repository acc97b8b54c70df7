/*
 * Plays the game's music as a playlist, one-shot sound effects and a looping acceleration sound,
 * through three audio sources. ChangeSong moves to the next song, wrapping to the first, and
 * schedules itself for when that clip ends. Play and Pause resume or halt this cycle and keep the
 * shared Static.isPlayingSound flag. Each of them cancels any pending ChangeSong first, so at most
 * one change is ever waiting.
 */
using UnityEngine;

public class Audio : MonoBehaviour
{
	public AudioClip[] songs;
	public AudioClip pickF, crash, scoreAdds, acceleration, bulletDie;
	public AudioSource music;       //песни
	public AudioSource sfx;         //эффекты
	public AudioSource accelSource; //ускорение, по кругу

	public void ChangeSong()
	{
		if (++Static.audioInd >= songs.Length) Static.audioInd = 0;
		music.clip = songs[Static.audioInd];
		music.Play();
		Static.isPlayingSound = true;
		DontRepeat();
		Invoke("ChangeSong", music.clip.length);
	}

	public void DontRepeat()
	{
		CancelInvoke("ChangeSong");
	}

	public void Play()
	{
		if (!music.clip) {
			ChangeSong();
			return;
		}
		music.UnPause();
		Static.isPlayingSound = true;
		DontRepeat();
		// Only the unplayed rest is waited for: resuming 2 s into a 30 s clip schedules the next
		// song 28 s ahead.
		Invoke("ChangeSong", music.clip.length - music.time);
	}

	public void Pause()
	{
		if (music.clip) music.Pause();
		Static.isPlayingSound = false;
		DontRepeat();
	}

	public void PlayPickF() { sfx.PlayOneShot(pickF); }
	public void PlayCrash() { sfx.PlayOneShot(crash); }
	public void PlayScoreAdds() { sfx.PlayOneShot(scoreAdds); }
	public void PlayBulletDie() { sfx.PlayOneShot(bulletDie); }

	public void PlayAcceleration(bool isOn)
	{
		if (isOn) {
			accelSource.clip = acceleration;
			accelSource.loop = true;
			accelSource.Play();
		} else {
			accelSource.Stop();
		}
	}
}
