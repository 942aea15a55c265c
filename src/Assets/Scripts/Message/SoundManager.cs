/*
 * Plays short sounds and background music from one persistent object created on first use. Sound
 * sources are kept by name and reused, and Update disables each one once it finishes. Music
 * crossfades: the previous track fades out while the new one fades in from silence. The Sound and
 * BGM preferences are read in Awake and re-read by the UpdateMusicOnOff and UpdateSoundOnOff
 * methods, with 0 meaning off.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    #region variable
    private static SoundManager m_uniqueInstance = null;

    /// <summary>
    /// One AudioSource per sound name, reused on later plays of that name.
    /// </summary>
    private List<AudioSource> m_soundList = new List<AudioSource>();

    private int m_musicOnOff;

    private int m_soundOnOff;

    private AudioSource m_music;

    /// <summary>
    /// Previous track during its fade-out; only one is kept, and a newer track change destroys it
    /// at once.
    /// </summary>
    private AudioSource m_musicToDestroy;

    /// <summary>
    /// Authored volume of the current track, used as the target of its fade-in.
    /// </summary>
    private float m_musicVolume;

    private float m_musicToDestroyVolume;

    private float m_volumeWeight1;

    private float m_volumeWeight2;

    /// <summary>
    /// Fade speed in weight per second: a full fade takes 1/0.7, about 1.43 seconds.
    /// </summary>
    private float m_interpolationWeight = 0.7f;
    #endregion

    #region public methods
    public static SoundManager Instance
    {
        get
        {
            if (null == m_uniqueInstance)
            {
                GameObject gameObject = new GameObject("SoundManager");

                DontDestroyOnLoad(gameObject);

                m_uniqueInstance = gameObject.AddComponent<SoundManager>();
            }

            return m_uniqueInstance;
        }
    }

    /// <summary>
    /// Runs when Instance adds the component. PlayerPrefs.GetInt returns 0 for a missing key, which
    /// would mean off; Main.Awake seeds both keys with 1.
    /// </summary>
    public void Awake()
    {
        m_soundOnOff = PlayerPrefs.GetInt("Sound");
        m_musicOnOff = PlayerPrefs.GetInt("BGM");
    }

    public void PlaySound(string name)
    {
        if (m_soundOnOff == 0)
        {
            return;
        }

        AudioSource audioSource = m_soundList.Find
        (
            delegate(AudioSource rhs)
            {
                return rhs.name == name;
            }
        );

        if (null != audioSource)
        {
            if (false == audioSource.enabled)
            {
                audioSource.enabled = true;
                audioSource.Play();
            }
            else
            {
                audioSource.Play();
            }
        }
        else
        {
            // A name not yet pooled gets a new source, parented under this object and kept for
            // reuse; a failed load plays nothing.
            GameObject gameObject = ResourceManager.Instance.CreateSound(name);

            if (null == gameObject)
            {
                return;
            }

            gameObject.name = name;
            gameObject.transform.parent = transform;

            audioSource = gameObject.GetComponent<AudioSource>();
            audioSource.Play();

            m_soundList.Add(audioSource);
        }
    }

    public void PlayMusic(string name)
    {
        if (m_musicOnOff == 0)
        {
            return;
        }

        if (null != m_music)
        {
            // Asking for the track that is already playing does not restart it.
            if (m_music.name == name)
            {
                return;
            }

            if (null != m_musicToDestroy)
            {
                GameObject.Destroy(m_musicToDestroy.gameObject);
                m_volumeWeight1 = 0f;
            }

            m_musicToDestroyVolume = m_musicVolume;
            m_musicToDestroy = m_music;
            m_music = null;
        }

        GameObject gameObject = ResourceManager.Instance.CreateSound(name);

        if (null == gameObject)
        {
            return;
        }

        gameObject.name = name;
        gameObject.transform.parent = transform;

        m_music = gameObject.GetComponent<AudioSource>();
        m_musicVolume = m_music.volume;
        // Starts silent; Update raises it to m_musicVolume.
        m_music.volume = 0f;

        m_music.Play();
    }

    public void UpdateMusicOnOff()
    {
        if (m_musicOnOff == PlayerPrefs.GetInt("BGM"))
        {
            return;
        }

        m_musicOnOff = PlayerPrefs.GetInt("BGM");

        // Turning music back on resumes only an existing track; if music was off when PlayMusic
        // ran, no track exists.
        if ((null != m_music) && (m_musicOnOff == 0))
        {
            m_music.Stop();
        }

        if ((null != m_music) && (m_musicOnOff == 1))
        {
            m_music.Play();
        }
    }

    public void UpdateSoundOnOff()
    {
        if (m_soundOnOff == PlayerPrefs.GetInt("Sound"))
        {
            return;
        }

        m_soundOnOff = PlayerPrefs.GetInt("Sound");
    }
    #endregion

    public void ClearSound()
    {
        foreach (AudioSource audioSource in m_soundList)
        {
            GameObject.Destroy(audioSource.gameObject);
        }

        m_soundList.Clear();
    }

    public void ClearMusic()
    {
        if (null == m_music)
        {
            return;
        }

        GameObject.Destroy(m_music.gameObject);
    }

    public void Update()
    {
        // Sound
        foreach (AudioSource sound in m_soundList)
        {
            if (false == sound.isPlaying)
            {
                sound.enabled = false;
            }
        }

        // Music
        if (null != m_musicToDestroy)
        {
            m_volumeWeight1 += Time.deltaTime * m_interpolationWeight;
            // Example: starting from 0.8, after 0.5 seconds the weight is 0.35 and the volume is
            // 0.52. Lerp clamps at weight 1, so the volume reaches exactly 0 and the track is
            // destroyed.
            m_musicToDestroy.volume = Mathf.Lerp(m_musicToDestroyVolume, 0f, m_volumeWeight1);

            if (m_musicToDestroy.volume == 0f)
            {
                m_musicToDestroy.Stop();

                m_volumeWeight1 = 0f;

                GameObject.Destroy(m_musicToDestroy.gameObject);
            }
        }

        // The weight resets once the fade-in reaches its target, ready for the next track.
        if ((null == m_music) || m_music.volume == m_musicVolume)
        {
            m_volumeWeight2 = 0f;
        } 
        else
        {
            m_volumeWeight2 += Time.deltaTime * m_interpolationWeight;
            m_music.volume = Mathf.Lerp(0f, m_musicVolume, m_volumeWeight2);
        }
    }
}
