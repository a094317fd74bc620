/*
 * Plays zombie death clips through one AudioSource, reached through the static instance set in
 * Start.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioSource daudiosource;
    public AudioClip[] zombiediesounds;
    public static SoundManager sm;
	// Use this for initialization
	void Start () {
        sm = this;
	}

    public void zombiediesound()
    {
        // Integer Random.Range excludes its maximum, so every index is reachable.
        daudiosource.clip = zombiediesounds[Random.Range(0, zombiediesounds.Length)];
        daudiosource.Play();
    }
    public void zombiediesound(int clipno)
    {
        // PlayOneShot leaves the assigned clip unchanged, so sounds can overlap.
        daudiosource.PlayOneShot(zombiediesounds[clipno]);
    }
}
