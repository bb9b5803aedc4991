using UnityEngine;

/// <summary>
/// One named clip; the manager gives each its own AudioSource.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume = 1f;
    public bool loop;

    [HideInInspector]
    public AudioSource source;
}

/// <summary>
/// Persistent singleton that plays music and sound effects by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public Sound[] music;
    public Sound[] sfx;

    void Awake()
    {
        // Kept across scene loads like GameManager; a later copy destroys itself.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        foreach (Sound s in music)
        {
            AddSource(s);
        }
        foreach (Sound s in sfx)
        {
            AddSource(s);
        }
    }

    void AddSource(Sound s)
    {
        s.source = gameObject.AddComponent<AudioSource>();
        s.source.clip = s.clip;
        s.source.volume = s.volume;
        s.source.loop = s.loop;
    }

    /// <summary>
    /// The sound of that name, or null with a warning when there is none.
    /// </summary>
    Sound Find(Sound[] sounds, string name)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name == name);
        if (s == null)
        {
            Debug.LogWarning("Sound: " + name + " not found!");
        }
        return s;
    }

    public void PlayMusic(string name)
    {
        Find(music, name)?.source.Play();
    }

    public void StopMusic(string name)
    {
        Find(music, name)?.source.Stop();
    }

    public void PlaySFX(string name)
    {
        Find(sfx, name)?.source.Play();
    }

    public void StopSFX(string name)
    {
        Find(sfx, name)?.source.Stop();
    }
}
