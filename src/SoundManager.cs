using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene singleton that applies the Options values to the music source, the sfx sources and the
/// AudioListener.
/// </summary>
public class SoundManager : MonoBehaviour {

    //-------private things-------
    static SoundManager s_Instance = null;
    Options options;

    // Use in this object script
    protected bool m_started;
    protected bool m_awake;

    //-------public things-------
    AudioListener listener;

    public AudioSource music;
    public List<AudioSource> sfxList;

    #region valuables
    public static SoundManager instance {
        get {
            if (s_Instance == null) {
                // Looked up on first access so callers work even before this object's own Awake
                // has run; Awake is guarded so calling it here is harmless.
                SoundManager mySingleton = FindObjectOfType(typeof(SoundManager)) as SoundManager;

                // If the manager is found, just call Awake() to make sure that
                // we can set s_Instance
                if (mySingleton != null)
                    mySingleton.Awake();

                s_Instance = mySingleton;

                // You should print a warning within all objects that are 
                // derived from this if you try to call the object without it
                // existing in the scene. Never assume that is has already been
                // initalized.
                if (s_Instance == null && Application.isEditor) {
                    Debug.LogError("Could not locate a SoundManager object. You have to have exactly one SoundManager in the scene.");
                }
            }
            return s_Instance;
        }
    }

    // Within exists, you explicitely check if m_pInstance has been set
    static public bool Exists() {
        if (s_Instance == null) {
            SoundManager mySingleton = FindObjectOfType(typeof(SoundManager)) as SoundManager;

            if (mySingleton != null)
                mySingleton.Awake();

            s_Instance = mySingleton;
        }

        // It does not automatically return the object if it exists
        return (s_Instance != null);
    }

    // When the scene changes, this function will be called. While s_Instance
    // itself should be destroyed as soon as the scene changes, our singleton
    // does not get recognized as such since its deconstructor is still called
    // later. Thus we need to set m_pInstance explicitly to null to ensure that
    // Exists() is false at this point.
    public void OnDestroy() {
        // Clears the static reference so the next scene's manager can register instead of failing
        // the duplicate check.
        s_Instance = null;
    }
    #endregion

    #region built-in function
    void Awake() {
        // Awake can be invoked early by the instance getter, so the flag keeps it from running
        // twice.
        if (m_awake) {
            return;
        }

        m_awake = true;

        if (s_Instance != null) {
            Debug.LogError("You can only have one instance of this singleton object in existence.");
        }
        else {
            s_Instance = this;
        }

        // Finding Objects
        listener = (AudioListener)FindObjectOfType(typeof(AudioListener));

        // Get from other systems
        options = ApplicationManager.instance.GetOptions();
    }

    void Start() {
        if (m_started) {
            return;
        }

        m_started = true;


        // Begin
        ImplementAll();
    }
    #endregion

    #region methods
    public void ImplementMusicVol() {
        music.volume = options.MusicVolume;
    }

    public void ImplementSfxVol() {
        foreach (AudioSource i in sfxList) {
            i.volume = options.SfxVolume;
        }
    }

    public void ImplementMute() {
        // Toggles the listener rather than volumes, so the stored volume settings survive
        // unmuting.
        if (options.Mute) {
            listener.enabled = false;
        }
        else {
            listener.enabled = true;
        }
    }

    public void ImplementAll() {
        ImplementMusicVol();
        ImplementSfxVol();
        ImplementMute();
    }

    public AudioSource GetSfxSource(string soundName) {
        for (int i = 0; i < sfxList.Count; i++) {
            // Sources are matched by GameObject name; the first match is returned, or null when
            // none matches.
            if (sfxList[i].name == soundName) {
                return sfxList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Skips sources already playing so overlapping effects of one name can use separate sources;
    /// null when all are busy.
    /// </summary>
    public AudioSource GetAvailableSfxSource(string soundName) {
        for (int i = 0; i < sfxList.Count; i++) {
            if (sfxList[i].name == soundName && !sfxList[i].isPlaying) {
                return sfxList[i];
            }
        }

        return null;
    }

    public void StopAllSfx() {
        foreach (AudioSource sfx in sfxList) {
            sfx.Stop();
        }
    }
    #endregion
}
