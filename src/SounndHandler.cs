using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SounndHandler : MonoBehaviour
{
    // audio clips
    public AudioClip _btnClick;
    public AudioClip _bikeCrashed;
    public AudioClip _closeCall;



    // ref to audio source
    private AudioSource mAudio;


    // singleton support
    private static SounndHandler mInstance = null;

    // Use this for initialization
    void Start() {
        // SH_Instance stays null until this component's Start has run. Callers in earlier Awake
        // calls get null.
        mInstance = this;
        mAudio = GetComponent<AudioSource>();
    }


    public void PlayAudio(AudioClip clip, bool play = true)
    {
        // Passing play as false skips the call entirely. Otherwise swapping the clip on the single
        // source cuts off any sound still playing.
        if (play)
        {
            mAudio.clip = clip;
            mAudio.Play();
        }
    }

 
    // getter for singleton
    public static SounndHandler SH_Instance
    {
        get { return mInstance; }
    }
}
