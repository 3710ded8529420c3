/*
 * Holds the player's music and effects volume, mute flag, button size and tilt sensitivity in
 * memory, and loads all of them from PlayerPrefs in Awake. Setting a property changes only the
 * field. A caller must then call the matching Save method, or SaveAll, to store it. Each Save
 * writes its key and flushes PlayerPrefs to disk at once.
 */
using UnityEngine;
using StringContainer;

public class Options : MonoBehaviour {

    //-------private variables-------
    float musicVolume;
    float sfxVolume;
    bool mute;
    float buttonSize;
    float tiltSensitivity;

    //-------properties-------
    public float MusicVolume {
        get {
            return musicVolume;
        }
        set {
            musicVolume = value;
        }
    }

    public float SfxVolume {
        get {
            return sfxVolume;
        }
        set {
            sfxVolume = value;
        }
    }

    public bool Mute {
        get {
            return mute;
        }
        set {
            mute = value;
        }
    }

    public float ButtonSize {
        get {
            return buttonSize;
        }
        set {
            buttonSize = value;
        }
    }

    public float TiltSensitivity {
        get {
            return tiltSensitivity;
        }
        set {
            tiltSensitivity = value;
        }
    }

    /// <summary>
    /// Loading in Awake fills the values before other components' Start methods read them through
    /// the properties.
    /// </summary>
    void Awake() {
        LoadAll();
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void SaveMusicVolume() {
        PlayerPrefs.SetFloat("musicVolume", musicVolume);
        PlayerPrefs.Save();
    }

    public void LoadMusicVolume() {
        // When no key is stored, both volumes default to 1.0, mute to false, and button size and
        // tilt sensitivity to 0.75.
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1.0f);
    }

    public void SaveSfxVolume() {
        PlayerPrefs.SetFloat("sfxVolume", sfxVolume);
        PlayerPrefs.Save();
    }

    public void LoadSfxVolume() {
        sfxVolume = PlayerPrefs.GetFloat("sfxVolume", 1.0f);
    }

    public void SaveButtonSize() {
        PlayerPrefs.SetFloat("buttonSize", buttonSize);
        PlayerPrefs.Save();
    }

    public void LoadButtonSize() {
        buttonSize = PlayerPrefs.GetFloat("buttonSize", 0.75f);
    }

    public void SaveTiltSensitivity() {
        PlayerPrefs.SetFloat("tiltSensitivity", tiltSensitivity);
        PlayerPrefs.Save();
    }

    public void LoadTiltSensitivity() {
        tiltSensitivity = PlayerPrefs.GetFloat("tiltSensitivity", 0.75f);
    }

    public void SaveMute() {
        // PlayerPrefs has no bool type, so mute goes through PlayerPrefsX and must be read back
        // with PlayerPrefsX.GetBool under the same key.
        PlayerPrefsX.SetBool("mute", mute);
        PlayerPrefs.Save();
    }

    public void LoadMute() {
        mute = PlayerPrefsX.GetBool("mute", false);
    }

    /// <summary>
    /// Each call below flushes on its own, so SaveAll writes to disk five times.
    /// </summary>
    public void SaveAll() {
        SaveMusicVolume();
        SaveSfxVolume();
        SaveMute();
        SaveButtonSize();
        SaveTiltSensitivity();
    }

    public void LoadAll() {
        LoadMusicVolume();
        LoadSfxVolume();
        LoadMute();
        LoadButtonSize();
        LoadTiltSensitivity();
    }

}
