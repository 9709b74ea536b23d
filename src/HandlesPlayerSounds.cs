/*
 * Plays one-shot sound effects through a single shared AudioSource. Callers pass a soundIndexes
 * value cast to int, which picks the clip from a serialized list. The first instance becomes
 * Instance, and any later one removes only this component.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandlesPlayerSounds : MonoBehaviour {
    // singleton!
    public static HandlesPlayerSounds Instance { get; set; }
    public static HandlesPlayerSounds GetInstance()
    {
        if (Instance == null)
        {
            return new HandlesPlayerSounds();
        }
        return Instance;
    }

    [SerializeField]
    private AudioSource sounds;

    [SerializeField]
    private List<AudioClip> clips;

    /// <summary>
    /// Each value is cast to int and used as an index into clips, so the clip list must follow this
    /// order.
    /// </summary>
    public enum soundIndexes {
        Jump,
        TakeHit,
        GrabFlag,
        Dash,
        Fire,
        Land,
        Shock,
        FlipSwitch,
        DoorNoise,
        EnemyShutdown,
        PlayerPain,
        PlayWalkMotor,
        PlayWalkStep,
        RushBotAnger,
        SwitchNoise,
        TransmitterNoise
    }

	// Use this for initialization
	void Awake ()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
        }

        sounds = GetComponent<AudioSource>();
    }
	
    void Start()
    {
        if (GameMasterObject.logging) Debug.Log(gameObject.name + " Sounds Live");
    }

    /// <summary>
    /// PlayOneShot layers the clip over any sound already playing at volume vol. With no
    /// AudioSource nothing plays.
    /// </summary>
    public void PlaySpecificSound(int clipIndex, float vol)
    {
        if (sounds != null)
        {
            sounds.PlayOneShot(clips[clipIndex], vol);
        }
    }
}
