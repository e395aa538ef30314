/*
 * Keeps one persistent looping music player. Instance finds an existing BGSoundManager or creates
 * one on a new GameObject, and Awake gives it an AudioSource and keeps it across scene loads. The
 * methods below start, stop, mute and set the volume of that one source.
 */
using UnityEngine;

public class BGSoundManager : MonoBehaviour
{
    private static BGSoundManager _instance;
    public static BGSoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The scene is searched only while no instance is cached.
                _instance = GameObject.FindObjectOfType<BGSoundManager>();
            }
            
            // If it is still null
            if (_instance == null)
            {
                // Create the game object itself
                GameObject go = new GameObject("BGSoundManager");
                _instance = go.AddComponent<BGSoundManager>();
            }
            return _instance;
        }
    }
    
    // Actual awake
    void Awake()
    {
        // That the game object has an audio source
        if (!audio)
        {
            gameObject.AddComponent<AudioSource>();
        }
        // Keeps the player alive across scene loads, so music continues between scenes.
        DontDestroyOnLoad(this);
    }
    
    public void PlayAudioClip(AudioClip audioClip)
    {
        if (audio.isPlaying)
        {
            audio.Stop();
        }
        
        audio.clip = audioClip;
        
        // Every clip passed in loops until StopPlaying or another clip replaces it.
        audio.loop = true;
        
        audio.Play();
    }
    
    
    public void StopPlaying() {
        if(audio.isPlaying) {
            audio.Stop();
        }
    }
    
    public void SetVolume(float percent) {
        // Takes a percentage, so 50 becomes volume 0.5.
        audio.volume = percent*0.01f;
    }
    public bool IsMute {
        get {
            return audio.mute;
        }
        set {
            audio.mute = value;
        }
    }
}
