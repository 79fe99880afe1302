/*
 * Plays the cricket match's sound effects and music through AudioSources assigned in the
 * Inspector, and most methods play nothing unless the sound flag read from PlayListManager in
 * Start is set. Several announcements call overrideVolume, which keeps the menu music at half
 * volume while the announcement plays. At innings end, pitchReduceEffect gathers every playing
 * child source into runningAudio, lowers their pitch, stops them and restarts match music;
 * inningsStart later replays that list and has Update fade the menu music out. focusStart and
 * focusRelease reuse runningAudio for a slow-down and speed-up of the crowd sounds under a
 * heartbeat, so whichever routine ran last decides what inningsStart replays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class AudioManagerTest : MonoBehaviour {
	public enum MinigameSounds{
        PLAYER_RUN,
        BALL_THROW,
        RUN_DISPLAY,
        BOUNDARY,
        STUMP_BREAK,
        CATCH_TAKEN,
        BAT_HIT,
        INTERRACTION_DONE,
		CAPTAIN_ENTRY,
		COMMENTRY_ENTRY,
		ACHIEVEMENT_UNLOCK,
		BAT_MISS
    }

	public	AudioSource crowdAmbient;
	public	AudioSource run_blop;
	public	AudioSource bat_hit;
	public	AudioSource menu_bg_music;
	public	AudioSource introTeams;
	public	AudioSource coinToss;
	public  AudioSource coinToss2;
    public	AudioSource introAnnounce;
    public	AudioSource ballWhip;
    public	AudioSource booo;
    public	AudioSource clap;
    public	AudioSource celebration;
    public	AudioSource outSound;
	public	AudioSource heartBeat;
    public 	AudioSource[] applauses;
	
	public 	GUISkin playButtonSkin;
	public 	GUISkin stopButtonSkin;
	private int applauseIndex;
	
	public AudioSource[] illustrationStartSounds;
	public AudioSource minigameStartFX;
	
	private float crowdVolumeInit;
	private float menuVolumeInit;
	
	public AudioSource[] transitions;
    public AudioSource[] descents;
	
	private bool soundEnabled;
	
	private static AudioManagerTest instance;
	
	//mini game sounds
	public AudioSource playerRun;
    public AudioSource ballThrow;
    public AudioSource runDisplay;
    public AudioSource boundary;
    public AudioSource stumpBreak;
    public AudioSource catchTaken;
    public AudioSource batHit;
    public AudioSource interract;
	public AudioSource captainEntry;
	public AudioSource commentryEntry;
	public AudioSource achievementUnlock;
	public AudioSource batMiss;
	
	

	[HideInInspector]
	private bool reduceMenuSound;
	private ArrayList runningAudio;
	
	public AudioManagerTest ()
	{
		// getInstance returns whichever instance was constructed last, and null before any exists.
		instance = this;
	}
	
	public static AudioManagerTest getInstance()
	{
		return instance;
	}

    /// <summary>
    /// Unlike most methods here, this one does not check soundEnabled. Values not listed in the
    /// switch play nothing.
    /// </summary>
    public void playMinigameSound(MinigameSounds type)
    {
        switch(type)
        {
            case MinigameSounds.PLAYER_RUN:
                playerRun.Play();
                break;
            case MinigameSounds.BALL_THROW:
                ballThrow.Play();
                break;
            case MinigameSounds.RUN_DISPLAY:
                runDisplay.Play();
                break;
            case MinigameSounds.BOUNDARY:
                boundary.Play();
                break;
            case MinigameSounds.STUMP_BREAK:
                stumpBreak.Play();
                break;
            case MinigameSounds.CATCH_TAKEN:
                catchTaken.Play();
                break;
            case MinigameSounds.BAT_HIT:
                batHit.Play();
                break;
			case MinigameSounds.INTERRACTION_DONE:
				// Volume is forced to 0.7 before every play.
				interract.volume = .7f;			
				interract.Play();
				break;
			case MinigameSounds.CAPTAIN_ENTRY:
				captainEntry.Play();
				break;
			case MinigameSounds.COMMENTRY_ENTRY:
				commentryEntry.Play();
				break;
			case MinigameSounds.ACHIEVEMENT_UNLOCK:
				achievementUnlock.Play();
				break;		
			case MinigameSounds.BAT_MISS:
				batMiss.Play();
				break;				          
        }
    }

    /// <summary>
    /// Includes sources on this object as well as its children, and pitchReduceEffect treats this
    /// as the set of sounds to wind down.
    /// </summary>
    public AudioSource[] getAudioSources()
    {
        return GetComponentsInChildren<AudioSource>();
    }
	
	void  Start()
	{
		// The flag is read once, so a later change to soundActive has no effect on this component.
		soundEnabled = PlayListManager.getInstance().soundActive;
		// Replaces whatever source was assigned in the Inspector with PlayListManager's match
		// music source.
		menu_bg_music = PlayListManager.getInstance().matchSimBGMusic;
		crowdVolumeInit = crowdAmbient.volume;
		// These starting volumes are captured before any fade; menuVolumeInit is restored by
		// pitchReduceEffect.
		menuVolumeInit = menu_bg_music.volume;
        if(soundEnabled)
		{
			crowdAmbient.Play();
			// Requires applauses to hold at least two entries; crowdCheer and fucusForwardRoutine
			// use indexes 0 and 1 too.
			applauses[1].Play();
		}
	}
	
	void Update()
	{
		if(reduceMenuSound)
		{
			// The fade is per frame, not per second, so from volume 1.0 it takes about 50 frames
			// before the source is stopped and the flag cleared.
			menu_bg_music.volume -= 0.02f;
			if(menu_bg_music.volume<0.02f)
			{
				menu_bg_music.Stop();
				reduceMenuSound = false;
			}
		}
	}
	
	public void runPerformed()
	{
		if(!soundEnabled)
			return;
		run_blop.Play();
	}
	
	public void playBatHitSound()
	{
		if(!soundEnabled)
			return;
		
		batHit.Play();
	}
	
	public void playOutSound()
	{
		if(!soundEnabled)
			return;
        
		outSound.Play();
	}
	
	IEnumerator overrideVolume(AudioSource back, AudioSource fore)
	{
		// The volume is captured once, reapplied at half every frame so other changes cannot undo
		// the ducking, and restored when fore stops.
		float baseVol = back.volume;
		while(fore.isPlaying)
		{
			back.volume = baseVol*0.5f;
			
			yield return new WaitForEndOfFrame();
		}
		back.volume = baseVol;
		yield return 0;
	}
	
	public void playIntroTeams()
	{
		if(!soundEnabled)
			return;
        introTeams.Play();
		StartCoroutine(overrideVolume(menu_bg_music, introTeams));
	}
	
	public void playIntroAnnounce()
	{
		if(!soundEnabled)
			return;
		
        introAnnounce.Play();
		StartCoroutine(overrideVolume(menu_bg_music, introAnnounce));
	}
	
	public void playTransition(int index)
	{
		if(!soundEnabled)
			return;
		// Indexes at or past the end fall back to the first transition clip.
		if(index<transitions.Length)
		{
			transitions[index].Play();	
			StartCoroutine(overrideVolume(menu_bg_music, transitions[index]));
		}
		else
		{
			transitions[0].Play();	
			StartCoroutine(overrideVolume(menu_bg_music, transitions[0]));
		}
		
	}
	
	public void crowdCheer()
	{
		if(!soundEnabled)
			return;
		// Resets volume and pitch to 1, undoing any lowering left by the pitch routines.
		crowdAmbient.volume = 1;
		crowdAmbient.pitch = 1;
		applauses[applauseIndex].Play();
		// Alternates between applauses[0] and applauses[1] on successive cheers.
		if(applauseIndex == 0)
			applauseIndex = 1;
		else
			applauseIndex = 0;
	}
	
	internal void inningsStart ()
	{
		if(!soundEnabled)
			return;
		// Replays the sources that pitchReduceEffect stopped, which already had their pitch reset
		// to 1.
		if(runningAudio!=null && runningAudio.Count>0)
		{
			for(int i=0; i<runningAudio.Count; i++)
			{
				((AudioSource)runningAudio[i]).Play();
			}
		}
		
		reduceMenuSound = true;
	}

    internal void playIllustrationSoundStart(bool negative)
    {
		if(!soundEnabled)
			return;
		if(!negative)
		{
			// Random.Range with ints excludes the upper bound, so any element can be chosen.
			int clipIndex = UnityEngine.Random.Range(0,illustrationStartSounds.Length);
			illustrationStartSounds[clipIndex].pitch = 1;
			illustrationStartSounds[clipIndex].volume = 1;
			illustrationStartSounds[clipIndex].Play();
			this.crowdCheer();
			this.clap.Play();
		}
		else
		{
			int clipIndex = UnityEngine.Random.Range(0,descents.Length);
			descents[clipIndex].Play();
			this.playCrowdBoo();
		}
    }
	
	internal void inningsEnd()
	{
		if(!soundEnabled)
			return;
		
		// Started by name, so it can also be stopped by name with StopCoroutine.
		StartCoroutine("pitchReduceEffect");
	}
	
	IEnumerator pitchReduceEffect()
	{
		yield return 0;
		// Overwrites any list left by the focus routines.
		runningAudio = new ArrayList();
		foreach(AudioSource source in this.getAudioSources())
		{
			if(source.isPlaying)
				runningAudio.Add(source);
		}
		if(runningAudio.Count>0)
		{
			// Only the first source's pitch is tested, but all drop together by 0.02 per frame:
			// from pitch 1 this runs about 40 frames.
			while(((AudioSource)runningAudio[0]).pitch>0.2f)
			{
				for(int i=0; i<runningAudio.Count; i++)
				{
					((AudioSource)runningAudio[i]).pitch -= 0.02f;
				}
				yield return new WaitForEndOfFrame();
			}
			// Pitch is reset after stopping so inningsStart replays at normal speed.
			for(int i=0; i<runningAudio.Count; i++)
			{
				((AudioSource)runningAudio[i]).Stop();
				((AudioSource)runningAudio[i]).pitch = 1;
			}
		}
		menu_bg_music.volume = menuVolumeInit;
		
		PlayListManager.getInstance().playMusic(PlayListManager.MusicType.MATCH_SIM_BG);
	}

    internal void playMinigameStartSound()
    {
		if(!soundEnabled)
			return;
        minigameStartFX.Play();
    }

    internal void playBallWhip()
    {
		if(!soundEnabled)
			return;
        ballWhip.Play();
    }

    internal void playCrowdBoo()
    {
		if(!soundEnabled)
			return;
        booo.Play();
    }

    internal void playCoinToss()
    {
		if(!soundEnabled)
			return;
        coinToss.Play();
    }
	
	internal void playCoinToss2()
	{
		if(!soundEnabled)
			return;
        coinToss2.Play();
	}

	internal IEnumerator focusStart()
	{
		
		// The fielder marker is told about focus even when sound is off.
		FielderMarker.getInstance().focusStart();
		if(soundEnabled)
		{
			// Waits for the crowd slow-down to finish before the heartbeat starts at half volume.
			yield return StartCoroutine(fucusForwardRoutine());
		
			this.heartBeat.volume = .5f;
			this.heartBeat.Play();
		}
		else{
			yield return 0;
		}
		
		
	}
	
	internal IEnumerator focusRelease()
	{
		
		FielderMarker.getInstance().focusRelease();
		if(soundEnabled)
		{
			// The heartbeat is stopped only after the crowd is back at full pitch.
			yield return StartCoroutine(focusBackwardRoutine());
			this.heartBeat.Stop();
		}
		else{
			yield return 0;
		}
		
		
	}
	
	
	
	
	IEnumerator fucusForwardRoutine()
	{
		yield return 0;
		// Replaces runningAudio with just the crowd and both applause sources, so a later
		// inningsStart replays these.
		runningAudio = new ArrayList();
		
		runningAudio.Add(crowdAmbient);
		runningAudio.Add(applauses[0]);
		runningAudio.Add(applauses[1]);
		
		if(runningAudio.Count>0)
		{
			// Dropping 0.04 per frame from pitch 1 takes about 23 frames; the sources are stopped
			// but left at low pitch for focusBackwardRoutine to ramp up.
			while(((AudioSource)runningAudio[0]).pitch>0.1f)
			{
				for(int i=0; i<runningAudio.Count; i++)
				{
					((AudioSource)runningAudio[i]).pitch -= 0.04f;
				}
				yield return new WaitForEndOfFrame();
			}
			for(int i=0; i<runningAudio.Count; i++)
			{
				((AudioSource)runningAudio[i]).Stop();
			}
		}
	}
	
	
	IEnumerator focusBackwardRoutine()
	{
		yield return 0;
			
		if(runningAudio!=null && runningAudio.Count>0)
		{
			for(int i=0; i<runningAudio.Count; i++)
			{
				((AudioSource)runningAudio[i]).Play();
			}
			// Pitch rises 0.04 per frame while the heartbeat fades by the same step, so from 0.5
			// it reaches zero after about 13 frames.
			while(((AudioSource)runningAudio[0]).pitch<1f)
			{
				this.heartBeat.volume-=.04f;
				for(int i=0; i<runningAudio.Count; i++)
				{
					((AudioSource)runningAudio[i]).pitch += 0.04f;
				}
				yield return new WaitForEndOfFrame();
			}
			// Setting exactly 1 removes any overshoot from the repeated float additions.
			for(int i=0; i<runningAudio.Count; i++)
			{
				((AudioSource)runningAudio[i]).pitch = 1;
			}
		}
	}

    internal void playIllustrationSoundCelebration()
    {
		if(!soundEnabled)
			return;
        celebration.Play();
		this.crowdCheer();
		this.clap.Play();
    }

    internal void playIllustrationSoundNoBall()
    {
		if(!soundEnabled)
			return;
    }
}
