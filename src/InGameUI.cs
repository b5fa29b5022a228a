/*
 * Drives the in-level HUD: goal counters, the moves or time readout, and a heartbeat pulse with
 * sound as the limit nears zero. CheckWin supplies the remaining moves and time. InitUI hooks
 * OnCollect to Auxfun.wc, and OnCollect updates goal labels through MissionTargetDisplay. Tick
 * runs after each move or time update: it starts the pulse inside the warning range and calls
 * StopTick outside it, and StopTick and StopTickInTime end the heartbeat. When props are bought,
 * the fly animation refreshes the readout only when it lands.
 */
using UnityEngine;
using System.Collections;

public class InGameUI : MonoBehaviour
{
    public static InGameUI Instance { get; private set; }
    public FlyAnimation flyAnim;

    public UILabel targetText;
    public UILabel movesText;
    public UILabel timeText;

    public UILabel timeLabel;
    public UILabel movesLabel;

    public AudioSource clockOneShotAudio;

    void Awake()
    {
        Instance = this;
        InitDataWhenAwake();

        // The flag is static, so it is cleared here and in OnDestroy to keep an interrupted fade
        // from an earlier instance from blocking new ones.
        isInStopping = false;
    }

    void Start()
    {
        clockOneShotAudio = GetComponent<AudioSource>();
    }

    void OnDestroy()
    {
        StopCoroutine("StopTickInTime");
        isInStopping = false;
    }

    #region MissionTargetDisplay : the Team::::
    GameObject treasurePanel;
    GameObject IceLabel;
    UILabel IceText;
    GameObject DamagLabel;
    UILabel DamagText;
    GameObject placeholderPanel;
    GameObject textHolder;
    UILabel[] desc = new UILabel[9];

    void InitDataWhenAwake()
    {
        // Reads MissionTargetDisplay.Instance during Awake, so that component's instance must
        // already be set.
        IceText = MissionTargetDisplay.Instance.lblIce;
        DamagText = MissionTargetDisplay.Instance.lblRock;
        this.desc = MissionTargetDisplay.Instance.lblFishes;
    }

    void OnCollect(WinRequirement req, int collectRemain, Vector3 boardPos)
    {
        // Negative counts show as 0.
        if (collectRemain < 0)
        {
            collectRemain = 0;
        }
        string str = collectRemain.ToString();
        switch (req)
        {
            case WinRequirement.Locked: IceText.text = str;break;
            case WinRequirement.Rock:DamagText.text = str;break;
			case WinRequirement.Treasure1:
			case WinRequirement.Treasure2:
			case WinRequirement.Treasure3:
				StartCoroutine(MissionTargetDisplay.Instance.TreasureCollectingAnimation(req, boardPos));
				break;
            case WinRequirement.FishBlue: desc[0].text = str;break;
            case WinRequirement.FishGreen: desc[1].text = str;break;
            case WinRequirement.FishPurple: desc[2].text = str;break;
            case WinRequirement.FishRed: desc[3].text = str;break;
            case WinRequirement.FishWhite: desc[4].text = str;break;
            case WinRequirement.FishYellow: desc[5].text = str;break;
        	case WinRequirement.Bomb:MissionTargetDisplay.Instance.lblBomb.text = str;break;
			case WinRequirement.Brother:MissionTargetDisplay.Instance.lblBrother.text = str;break;
			case WinRequirement.Bubble:MissionTargetDisplay.Instance.lblBubble.text = str;break;
			case WinRequirement.Clean:MissionTargetDisplay.Instance.lblClean.text = str;break;
			case WinRequirement.CuttleFish:MissionTargetDisplay.Instance.lblCuttleFish.text = str;break;
			case WinRequirement.Insect:MissionTargetDisplay.Instance.lblInsect.text = str;break;
			case WinRequirement.Invisible:MissionTargetDisplay.Instance.lblInvisible.text = str;break;
			case WinRequirement.Pandora:MissionTargetDisplay.Instance.lblPandora.text = str;break;
			case WinRequirement.Virus:MissionTargetDisplay.Instance.lblVirus.text = str;break;
        }
		// Treasures renew the goal display through a delayed coroutine with argument 1; other
		// goals renew at once.
		if(req == WinRequirement.Treasure1 || req == WinRequirement.Treasure2 || req == WinRequirement.Treasure3){
			StartCoroutine(MissionTargetDisplay.Instance.RenewDisplay_delay(WinData.Instance.winRequirement, CheckWin.Instance.winAchieve, 1));
		}else{
			MissionTargetDisplay.Instance.RenewDisplay(WinData.Instance.winRequirement, CheckWin.Instance.winAchieve);
		}
    }
    #endregion

    public void Tick()
    {
        int remain = 0;
        UILabel uiLable = null;
        int limit = 0;

        // Warning ranges are 3 moves or 9 seconds. Seconds are truncated, so 2.7 shows as 2.
        if (WinData.Instance.isMoveLimitGame)
        {
            limit = 3;
            uiLable = movesText;
            remain = CheckWin.Instance.MovesRemain;
        }
        else if (WinData.Instance.isTimeLimitGame)
        {
            limit = 9;
            uiLable = timeText;
            remain = (int)CheckWin.Instance.TimesRemain;
        }

        uiLable.text = remain.ToString();
        ts = uiLable.gameObject.GetComponent<TweenScale>();

        // Pulses only while 0 < remain <= limit and neither game-over flag is set; any other case
        // stops the pulse.
        if (remain > 0 && remain <= limit && !CheckWin.Instance.isGameOver && !GameManager.Instance.isGameOver)
        {
            //   防止在后面的tick中被关闭
            StopCoroutine("StopTickInTime");
            // StopTickInTime was started by name and is stopped by name just above; clearing the
            // flag lets a later StopTick start a new fade.
            isInStopping = false;

            if (audioHeart == null)
            {
                // Created once from Resources and reused for the rest of this component's life.
                var gameObj = (GameObject)GameObject.Instantiate(Resources.Load("wlh/TickAudioSource"));
                audioHeart = gameObj.GetComponent<AudioSource>();
            }

            if (ts && !ts.enabled)
            {
                ts.duration = 1.2f;
                ts.ResetToBeginning();
                ts.PlayForward();
                //  Start()中会将 ts.enabled = false;
            }

            audioHeart.volume = 1 * AudioManager.Instance.SoundVolume;
            // Pitch rises as the count falls: pitch = 0.85 + 0.3 * (limit - remain) / limit. With
            // limit 9, remain 9 gives 0.85 and remain 1 about 1.117; with limit 3, remain 1 gives
            // 1.05.
            audioHeart.pitch = 1 + Mathf.Lerp(-0.15f, 0.15f, (float)(limit - remain) / limit);

            // Keeps the scale pulse in step with the sound: with K_tick 1 and pitch 1.05, the
            // tween lasts about 1.14 seconds.
            ts.duration = 1.2f * (K_tick / audioHeart.pitch);

            if (!audioHeart.isPlaying)
            {
                audioHeart.enabled = true;
                audioHeart.Play();
            }
        }
        else
        {
            StopTick();
        }
        // Rising above the limit, for example after a relive adds moves, re-arms the one-shot
        // clip.
        if (remain > limit)
        {
            //  using for another tried
            hasClockVoiceOnShot = false;
        }
        // Plays GameEnding once each time the count drops into the range, including when remain is
        // already 0 or below.
        if (remain <= limit && !hasClockVoiceOnShot)
        {
            hasClockVoiceOnShot = true;
            AudioManager.Instance.Play(GameClip.GameEnding);
        }
    }
    IEnumerator ClockVoiceOneShot()
    {
        float volumn = 1;
        yield return null;
        clockOneShotAudio.enabled = true;
        clockOneShotAudio.Play();

        while (volumn > 0.1f)
        {
            volumn -= Time.deltaTime * 0.5f;
            clockOneShotAudio.volume = volumn * AudioManager.Instance.SoundVolume;
            clockOneShotAudio.pitch += Time.deltaTime * 0.18f;
            yield return null;
        }
        clockOneShotAudio.enabled = false;
    }

    bool hasClockVoiceOnShot = false;

    TweenScale ts;
    AudioSource audioHeart;
    public float K_tick = 1;

    public void StopTick()
    {
        //  响以最高频率结束
        if (ts)
        {
            ts.enabled = false;
        }
        // The fade starts only when the heartbeat source exists and is enabled, so calling
        // StopTick while silent only disables the tween.
        if (audioHeart && audioHeart.enabled)
        {
            StartCoroutine("StopTickInTime");
        }
    }

    /// <summary>
    /// Guards against two fades running at once; a second StopTickInTime started while one runs
    /// returns immediately.
    /// </summary>
    static bool isInStopping = false;

    IEnumerator StopTickInTime()
    {
        if (!isInStopping)
        {
            isInStopping = true;

            int remain = -1;
            if (WinData.Instance.isMoveLimitGame)
            {
                remain = CheckWin.Instance.MovesRemain;
            }
            else
            {
                remain = (int)CheckWin.Instance.TimesRemain;
            }
            // At zero or below, the heartbeat speeds up to a pitch of 1.9 before stopping;
            // otherwise, such as when the level is completed with moves left, it fades out.
            bool isStopByReach0 = remain <= 0;   //    else by Completion of this level of play

            while (true)
            {
                yield return 0;

                if (isStopByReach0)
                {
                    // Raises pitch by 0.5 per second, so going from 1.117 to 1.9 takes about 1.6
                    // seconds.
                    audioHeart.pitch += Time.deltaTime * 0.5f;
                    if (audioHeart.pitch >= 1.9f)
                    {
                        audioHeart.enabled = false;
                        break;
                    }
                }
                else
                {
                    // The volume starts at SoundVolume, so the fade takes about a second at any
                    // volume setting.
                    audioHeart.volume -= Time.deltaTime * AudioManager.Instance.SoundVolume;
                    if (audioHeart.volume < 0.1f)
                    {
                        audioHeart.enabled = false;
                        break;
                    }
                }
            }
            isInStopping = false;
        }
    }

    public void InitUI()
    {
        // Only the readout for the level's limit type is activated; both are activated if WinData
        // sets both flags.
        if (WinData.Instance.isTimeLimitGame)
        {
            if (timeLabel)
            {
                timeLabel.gameObject.SetActive(true);
            }
            if (timeText)
            {
                timeText.gameObject.SetActive(true);
            }

            timeText.text = ((int)CheckWin.Instance.TimesRemain).ToString();
        }

        if (WinData.Instance.isMoveLimitGame)
        {
            if (movesLabel != null)
            {
                movesLabel.gameObject.SetActive(true);
            }
            if (movesText != null)
            {
                movesText.gameObject.SetActive(true);
            }

            movesText.text = CheckWin.Instance.MovesRemain.ToString();
        }

        MissionTargetDisplay.Instance.RenewDisplay(WinData.Instance.winRequirement, CheckWin.Instance.winAchieve);
        // Collect events reach OnCollect only after this subscription, so InitUI must run before
        // goals are collected.
        Auxfun.wc.OnCollect += OnCollect;
    }

    public void DealTargetScoreText(bool show)
    {
        if (targetText.text != null)
        {
            targetText.transform.parent.gameObject.SetActive(show);
            if (!show)
            {
                return;
            }

            // Shows oneStarScore truncated to an int.
            targetText.text = ((int)WinData.Instance.oneStarScore).ToString();
            StartCoroutine(ActiveTargetGameObject());
        }
    }

    /// <summary>
    /// Activates the target panel again two frames after DealTargetScoreText.
    /// </summary>
    IEnumerator ActiveTargetGameObject()
    {
        yield return null;
        yield return null;
        targetText.transform.parent.gameObject.SetActive(true);
    }

    public void OnPlayerMove()
    {
        // Refreshes the moves label, then lets Tick update the warning pulse.
        movesText.text = CheckWin.Instance.MovesRemain.ToString();

        Tick();
    }

    public void UpdateMovesAndTime_afterAnim(PropsName propType)
    {
        int index = -1;
        // Bait gives fly prefab 0; time gives prefab 1.
        if (propType == PropsName.daoju_yuer)
        {
            index = 0;
        }
        else if (propType == PropsName.daoju_shijian)
        {
            index = 1;
        }

        // The fly starts at the bait prop's count label and ends at the moves label;
        // UpdateMovesAndTime runs when the position tween finishes.
        Vector3 propPos = Auxfun.pm.allprops[(int)PropsName.daoju_yuer].numText.transform.position;
        Vector3 targetPos = movesText.transform.position;

        flyAnim.BeginFly(index, flyAnim.transform, propPos, targetPos, new EventDelegate(UpdateMovesAndTime), 0, 0);
    }

    public void UpdateMovesAndTime()
    {
        movesText.text = CheckWin.Instance.MovesRemain.ToString();
        // Both labels are rewritten whatever the level's limit type, with time truncated to whole
        // seconds.
        timeText.text = ((int)CheckWin.Instance.TimesRemain).ToString();
    }
}
