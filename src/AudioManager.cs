/*
 * Holds the shared AudioSource and the jump, fail and win clips, which other scripts reach through
 * the static instance set in Start.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public static AudioManager instance = null;

    public AudioSource audioSource;

    public AudioClip onJump;
    public AudioClip onFail;
    public AudioClip onWin;

	void Start () {
        instance = this;
        audioSource = GetComponents<AudioSource>()[0];//AudioSource default comp on this obj
	}

}
