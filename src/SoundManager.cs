/*
 * Central audio player reached through the static instance. Awake loads the saved music and
 * effects volumes, and every play method writes one of them into its AudioSource just before
 * playing, so a volume change takes effect the next time a sound starts. The Set and flag-taking
 * methods play on true, and on false they pause, or stop in the case of the gun sounds. Music
 * tracks, the warning beep, spark and robot-off sounds use musicValue, and the other sounds use
 * soundValue.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in every Awake, so the last SoundManager to wake becomes the instance.
	/// </summary>
	public static SoundManager instance = null;
    /// <summary>
    /// Set from outside. While it is true, PlayEnemyFireSound plays nothing.
    /// </summary>
    public bool playerDied = false;
    /// <summary>
    /// While true, SetMiniGunFiredSound ignores every call, including requests to stop.
    /// </summary>
    public bool levelCompleted = false;

	/// <summary>
	/// Volumes run from 0 to 1, as AudioSource expects. They default to 0.4 for music and 0.8 for
	/// effects when nothing is saved.
	/// </summary>
	public float musicValue;
	public float soundValue;

    public AudioSource gp;
    public AudioSource mm;
    public AudioSource ss;

    public AudioSource rocketFireSound;
    public AudioSource miniGunFireSound;
    public AudioSource blastSound;
    public AudioSource enemyDieSound;
    public AudioSource enemyFireSound;

    public AudioSource buttonClickSound;
    public AudioSource robotDeath;
    public AudioSource cutScene1;
    public AudioSource cutScene2;
    public AudioSource cutScene3;
    public AudioSource cutScene4;
    public AudioSource cutScene6;
    public AudioSource cutScene7;
    public AudioSource cutScene8;
    public AudioSource cutScene9;
    public AudioSource ignitionFailure;
    public AudioSource carEngine;
    public AudioSource carCrash;
    public AudioSource dialogueBox;
    public AudioSource levelComplete;
    public AudioSource levelFail;
    public AudioSource ouch;
    public AudioSource flyTakeOff;
    public AudioSource flying;
    public AudioSource coinSound;
    public AudioSource stampSound;
    public AudioSource warningBeep;
    public AudioSource robotOff;
    public AudioSource spark;
    public AudioSource claimReward;
    public AudioSource scrollSound;

    /// <summary>
    /// Latch for SetRocketFiredSound. Only code that sets it back to false lets the rocket sound
    /// start again.
    /// </summary>
    public bool playRocketSoundOnce = false;

    void Awake()
	{
		instance = this;
		musicValue = PlayerPrefs.GetFloat(MyPlayerPrefs.musicValue, 0.4f);
		soundValue = PlayerPrefs.GetFloat(MyPlayerPrefs.fxValue, 0.8f);
	}

	/// <summary>
	/// Only the main menu source mm is updated live. The other music picks up the value the next
	/// time it starts.
	/// </summary>
	public void musicValueChanged(float val){
        musicValue = val;
        PlayerPrefs.SetFloat (MyPlayerPrefs.musicValue, musicValue);
        mm.volume = musicValue;
    }

    /// <summary>
    /// Saves the value without touching any playing source. Each effect reads soundValue the next
    /// time it plays.
    /// </summary>
    public void soundValueChanged(float val)
    {
        soundValue = val;
        PlayerPrefs.SetFloat(MyPlayerPrefs.fxValue, soundValue);
    }

    public void SetMainMenuMusic(bool check)
    {
        if(check)
        {
            mm.volume = musicValue;
            mm.Play();
        }else
        {
            mm.Pause();
        }
    }

    public void SetSelectionScreenMusic(bool check)
    {
        if(check)
        {
            ss.volume = musicValue;
            ss.Play();
        }else
        {
            ss.Pause();
        }
    }

    public void SetGp(bool check)
    {
        if (check)
        {
            gp.volume = musicValue;
            gp.Play();
        }
        else
        {
            gp.Pause();
        }
    }

    public void SetMiniGunFiredSound(bool check)
    {
        if(!levelCompleted)
        {
            if (check)
            {
                // Keeps repeated calls during continuous fire from restarting the clip.
                if (!miniGunFireSound.isPlaying)
                {
                    miniGunFireSound.volume = soundValue;
                    miniGunFireSound.Play();
                }
            }
            else
            {
                miniGunFireSound.Stop();
            }
        }
    }

    public void SetRocketFiredSound(bool check)
    {
        if (check)
        {
            if (!playRocketSoundOnce)
            {
                playRocketSoundOnce = true;
                rocketFireSound.volume = soundValue;
                rocketFireSound.Play();
            }
        }else
        {
            // Stopping does not clear playRocketSoundOnce.
            rocketFireSound.Stop();
        }
    }

    public void PlayEnemyDieSound()
    {
        enemyDieSound.volume = soundValue;
        enemyDieSound.Play();
    }

    public void PlayBlastSound()
    {
        blastSound.volume = soundValue;
        blastSound.Play();
    }

    public void PlayStampSound()
    {
        stampSound.volume = soundValue;
        stampSound.Play();
    }

    public void PlayWarningBeepSound(bool check)
    {
        if(check)
        {
            // This beep follows the music volume rather than the effects volume.
            warningBeep.volume = musicValue;
            warningBeep.Play();
        }else
        {
            warningBeep.Pause();
        }
    }

    public void PlaySparkSound(bool check)
    {
        if(check)
        {
            spark.volume = musicValue;
            spark.Play();
        }else
        {
            spark.Pause();
        }
    }

    public void PlayRobotOffSound(bool check)
    {
        if (check)
        {
            robotOff.volume = musicValue;
            robotOff.Play();
        }
        else
        {
            robotOff.Pause();
        }
    }

    public void PlaycoinSound()
    {
        coinSound.volume = soundValue;
        coinSound.Play();
    }

    public void PlayEnemyFireSound()
    {
        if (!playerDied)
        {
            // PlayOneShot scales the source volume by 0.2. With soundValue 0.8 the source is about
            // 0.267 and the shot about 0.053. PlayOneShot also lets shots overlap, and a random
            // pitch from 0.86 to 1 varies each shot.
            enemyFireSound.volume = soundValue / 3;
            enemyFireSound.pitch = Random.Range(0.86f, 1f);
            // With the effects volume at 0, the shot is skipped.
            if (enemyFireSound.volume > 0)
            {
                enemyFireSound.PlayOneShot(enemyFireSound.clip, 0.2f);
            }
        }
    }

    public void PlayButtonClickSound()
    {
        buttonClickSound.volume = soundValue;
        buttonClickSound.Play();
    }

    public void PlayRobotDeathSound()
    {
        robotDeath.volume = soundValue;
        robotDeath.Play();
    }

    public void SetCutScene1(bool check)
    {
        if(check)
        {
            cutScene1.volume = soundValue;
            cutScene1.Play();
        }else
        {
            cutScene1.Pause();
        }
    }

    public void SetCutScene2(bool check)
    {
        if (check)
        {
            cutScene2.volume = soundValue;
            cutScene2.Play();
        }
        else
        {
            cutScene2.Pause();
        }
    }

    public void SetCutScene3(bool check)
    {
        // RobotBattleHandler and RoofTopFireHandler start this at the beginning of their cut
        // scenes and pause it when the cut scenes end.
        if (check)
        {
            cutScene3.volume = soundValue;
            cutScene3.Play();
        }
        else
        {
            cutScene3.Pause();
        }
    }

    public void SetCutScene4(bool check)
    {
        if (check)
        {
            cutScene4.volume = soundValue;
            cutScene4.Play();
        }
        else
        {
            cutScene4.Pause();
        }
    }

    public void SetCutScene6(bool check)
    {
        if (check)
        {
            cutScene6.volume = soundValue;
            cutScene6.Play();
        }
        else
        {
            cutScene6.Pause();
        }
    }

    public void SetCutScene7(bool check)
    {
        if (check)
        {
            cutScene7.volume = soundValue;
            cutScene7.Play();
        }
        else
        {
            cutScene7.Pause();
        }
    }

    public void SetCutScene8(bool check)
    {
        if (check)
        {
            cutScene8.volume = soundValue;
            cutScene8.Play();
        }
        else
        {
            cutScene8.Pause();
        }
    }

    public void SetCutScene9(bool check)
    {
        if (check)
        {
            cutScene9.volume = soundValue;
            cutScene9.Play();
        }
        else
        {
            cutScene9.Pause();
        }
    }

    public void SetIgnitionFailureSound(bool check)
    {
        if(check)
        {
            ignitionFailure.volume = soundValue;
            ignitionFailure.Play();
        }else
        {
            ignitionFailure.Pause();
        }
    }

    public void PlayCarCrashSound()
    {
        carCrash.volume = soundValue;
        carCrash.Play();
    }

    public void SetCarEngineSound(bool check)
    {
        if (check)
        {
            carEngine.volume = soundValue;
            carEngine.Play();
        }
        else
        {
            carEngine.Pause();
        }
    }

    public void PlayDialogueBoxSound()
    {
        dialogueBox.volume = soundValue;
        dialogueBox.Play();
    }

    public void PlayLevelCompleteSound()
    {
        levelComplete.volume = soundValue;
        levelComplete.Play();
    }

    public void PlayLevelFailSound()
    {
        levelFail.volume = soundValue;
        levelFail.Play();
    }

    public void PlayOuchSound()
    {
        ouch.volume = soundValue;
        ouch.Play();
    }

    public void PlayFlyTakeOffSound()
    {
        flyTakeOff.volume = soundValue;
        flyTakeOff.Play();
    }

    public void PlayClaimRewardSound()
    {
        claimReward.volume = soundValue;
        claimReward.Play();
    }

    public void PlayScrollSound()
    {
        scrollSound.volume = soundValue;
        scrollSound.Play();
    }
}
