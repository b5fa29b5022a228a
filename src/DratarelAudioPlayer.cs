/*
 * Plays one configured clip through the shared AudioManager when the object starts, choosing
 * looping or one-shot playback and optionally skipping the call if the clip is already playing;
 * when the object is destroyed it can stop the same clip.
 */
using UnityEngine;

public class DratarelAudioPlayer : MonoBehaviour
{

    [SerializeField]
    GameClip clip = GameClip.None;
    [SerializeField]
    bool isLoop;
    [SerializeField]
    bool stopOnDestroy;
    [SerializeField]
    bool ifPlayingDontPlay;

    // Use this for initialization
    void Start()
    {
        // GameClip.None means there is nothing to play, and the same check in OnDestroy keeps Stop
        // from being called for it.
        if (clip == GameClip.None)
            return;
        if (isLoop)
        {
            if (ifPlayingDontPlay)
                AudioManager.Instance.PlayLoopIfNotPlaying(clip);
            else
                AudioManager.Instance.PlayLoop(clip);
        }
        else
        {
            if (ifPlayingDontPlay)
                AudioManager.Instance.PlayIfNotPlaying(clip);
            else
                AudioManager.Instance.Play(clip);
        }
    }

    void OnDestroy()
    {
        if (clip == GameClip.None)
            return;
        if (stopOnDestroy)
            AudioManager.Instance.Stop(clip);
    }
}
