/*
 * Plays one comic page as a timed sequence. Begin may play an opening sound and sets TimeOut;
 * FixedUpdate then advances a state machine each time Time.time passes TimeOut. For each dialog it
 * shows the dialog object, plays its clip with the entry's volume and pan, and waits for the clip
 * to finish. It then hides the dialog, waits EndDelay and moves on. After the last dialog the page
 * deactivates itself, which ComicMasterScript reads as the page being done. TimeOut starts at
 * float.MaxValue, so nothing runs until Begin fetches the AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PageScript : MonoBehaviour
{
    enum enumDialogState { BEGIN=0, SET, DELAY, DONE };
    enumDialogState DialogState;

    [System.Serializable]
    public struct strucPage
    {
        public Sprite Background;
        public AudioClip StartAudio;
        public float StartDelay;
        public List<strucDialog> Dialogs;
    }

    /// <summary>
    /// Clip length decides how long Dialog stays visible, and EndDelay is the pause after it is
    /// hidden.
    /// </summary>
    [System.Serializable]
    public struct strucDialog
    {
        public GameObject Dialog;
        public AudioClip Clip;
        public float Volume;
        public float Pan;
        public float EndDelay;
    }

    float TimeOut = float.MaxValue;
    public float StartDelay;
    public AudioClip SoundClip;
    public List<strucDialog> Dialogs;

    private int CurrentDialog;
    private AudioSource AS;

    public void Begin()
    {
        AS = GetComponent<AudioSource>();
        DialogState = enumDialogState.BEGIN;
        TimeOut = Time.time+StartDelay;

        if (SoundClip == null)
        {
            TimeOut = Time.time + StartDelay;
        } else
        {
            AS.PlayOneShot(SoundClip);
            // For example, at Time.time 10 with StartDelay 1 and a 2.5 s clip, TimeOut is 13.5, so
            // the first dialog waits for the opening sound.
            TimeOut = Time.time + StartDelay + SoundClip.length;
        }
    }

    void FixedUpdate()
    {
        if (Time.time < TimeOut)
            return;

        switch (DialogState)
        {
            case enumDialogState.BEGIN:
                if (Dialogs.Count == 0) {
                    gameObject.SetActive(false);
                }
                CurrentDialog = 0;
                DialogState = enumDialogState.SET;
                break;

            case enumDialogState.SET:
                Dialogs[CurrentDialog].Dialog.SetActive(true);

                // Volume and pan are set on the shared AudioSource, so they stay in effect until
                // the next dialog changes them.
                AS.volume = Dialogs[CurrentDialog].Volume;
                AS.panStereo = Dialogs[CurrentDialog].Pan;
                AS.PlayOneShot(Dialogs[CurrentDialog].Clip);
                TimeOut = Time.time + Dialogs[CurrentDialog].Clip.length;
                DialogState = enumDialogState.DELAY;
                break;

            case enumDialogState.DELAY:
                TimeOut = Time.time + Dialogs[CurrentDialog].EndDelay;
                Dialogs[CurrentDialog].Dialog.SetActive(false);
                DialogState = enumDialogState.DONE;
                break;

            case enumDialogState.DONE:
                CurrentDialog++;
                if (CurrentDialog >= Dialogs.Count)
                {
                    gameObject.SetActive(false);
                }
                // DONE leaves TimeOut in the past, so the next dialog's SET step runs on the
                // following fixed update without delay.
                DialogState = enumDialogState.SET;
                break;


            default:
                return;
        }
    }

}
