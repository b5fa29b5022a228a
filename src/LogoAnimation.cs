/*
 * Drives a logo intro as a chain of countdowns in Update, where only the first unfinished phase
 * advances each frame: frame stepping, then text delay, text fade, logo hold and background fade.
 * Start first normalizes specialInterval to one entry per frame step so the stepping phase can
 * index it directly.
 */
using UnityEngine;

/// <summary>
/// Plays logo frames prefixName+indexFrom up to prefixName+indexTo, fades spriteText in, waits
/// logoDelay, calls GetStart, then fades this sprite out and deactivates the object.
/// </summary>
public class LogoAnimation : MonoBehaviour
{
    public UISprite spriteLogo;
    public UISprite spriteText;

    public string prefixName;

    public int indexFrom, indexTo;

    public float defaultInterval;

    public float[] specialInterval;

    public float textDelay;
    public float textInterval;
    public float logoDelay;
    public float hideInterval;

    UISprite back;

    int index;

    float dur;
    float textDur;
    float hideDur;

    void Start()
    {
        if (specialInterval.Length == 0)
        {
            // There is one interval per step: indexFrom 1 and indexTo 5 give 4 entries.
            specialInterval = new float[indexTo - indexFrom];
            for (int i = 0; i < specialInterval.Length; i++)
            {
                specialInterval[i] = defaultInterval;
            }
        }

        else
        {
            if (specialInterval.Length != indexTo - indexFrom)
            {
                float[] temp = specialInterval;

                specialInterval = new float[indexTo - indexFrom];

                for (int i = 0; i < specialInterval.Length; i++)
                {
                    // Shorter arrays are padded with defaultInterval and longer ones truncated,
                    // e.g. two entries for four steps give [t0, t1, default, default].
                    specialInterval[i] = i < temp.Length ? temp[i] : defaultInterval;
                }
            }

            for (int i = 0; i < specialInterval.Length; i++)
            {
                // An exact zero counts as unset.
                if (specialInterval[i] == 0)
                {
                    specialInterval[i] = defaultInterval;
                }
            }
        }

        index = indexFrom;
        // The "00" format pads to two digits, so index 3 yields prefixName + "03".
        spriteLogo.spriteName = prefixName + index.ToString("00");

        dur = specialInterval[0];
        back = GetComponent<UISprite>();	

		AudioManager.Instance.Play(GameClip.GameLoging);
    }

    void Update()
    {
        if (dur > 0)
        {
            // Timers advance by deltaTime times timeScale, so every phase stalls while timeScale
            // is 0; overshoot below zero is dropped when the next interval is assigned.
            dur -= Time.deltaTime * Time.timeScale;
        }

        else
        {
            if (index == indexTo)
            {
                if (textDelay > 0)
                {
                    textDelay -= Time.deltaTime * Time.timeScale;
                }
                else
                {
                    if (textDur < textInterval)
                    {
                        textDur += Time.deltaTime * Time.timeScale;

                        // A textInterval of 0 skips the fade and leaves the text alpha unchanged.
                        spriteText.alpha = textDur / textInterval;
                    }

                    else
                    {
                        if (logoDelay > 0)
                        {
                            logoDelay -= Time.deltaTime * Time.timeScale;
                        }
                        else
                        {
                            // hideDur is still 0 only on the first frame of this phase once time
                            // advances, so GetStart normally runs once before the fade.
                            if (hideDur == 0)
                            {
                                SceneManager.Instance.GetStart();
                            }

                            if (hideDur < hideInterval)
                            {
                                hideDur += Time.deltaTime * Time.timeScale;

                                back.alpha = 1 - (hideDur / hideInterval);
                            }


                            else
                            {
                                // Deactivation stops Update, ending the sequence.
                                gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }

            else
            {
                index++;
                spriteLogo.spriteName = prefixName + index.ToString("00");

                // Frame n holds for specialInterval[n-indexFrom-1]; the first frame also uses entry 0
                // from Start.
                dur = specialInterval[index - indexFrom - 1];
            }
        }
    }
}
