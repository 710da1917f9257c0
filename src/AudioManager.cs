/*
 * Plays sound effects and looping music through two AudioSources, reached through the static
 * Instance that Awake sets. Clips are picked by index into the audios and musics lists, so an
 * index outside a list throws. StartDeathAudio plays one music track without looping, then a
 * coroutine switches to another looping track after nine seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public List<AudioClip> audios = new List<AudioClip>();

    public AudioSource audiosource;

    public List<AudioClip> musics = new List<AudioClip>();
    public AudioSource musicSource;

    public static AudioManager Instance;

    public void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    public void Start()
    {
        PlayMusic(1);
    }

    public void PlayAudio(int id)
    {
        // PlayOneShot lets effects overlap without replacing the source's current clip.
        audiosource.PlayOneShot(audios[id]);
    }

    public void PlayMusic(int id)
    {
        musicSource.clip = musics[id];
        musicSource.loop = true;
        musicSource.Play();
    }

    public void ChangeMusic(int id)
    {
        musicSource.Stop();
        musicSource.clip = musics[id];
        musicSource.loop = true;
        musicSource.Play();
    }

    public void StartDeathAudio(int id,int nextId)
    {
        musicSource.Stop();
        musicSource.clip = musics[id];
        musicSource.loop = false;
        musicSource.Play();
        StartCoroutine(DeathAudiosTime(nextId));
    }

    IEnumerator DeathAudiosTime(int id)
    {
        yield return new WaitForSeconds(9f);
        ChangeMusic(id);
    }


}
