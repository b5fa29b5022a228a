/*
 * Sequences a slash effect. When the fade-in alpha tween finishes, the particles start with a
 * camera shake and a sound. By default, 0.25 s later a second shake and sound play, and after 0.6
 * s the alpha tween reverses and, when it finishes, destroys the object.
 */
using UnityEngine;

public class SlashDownEffect : MonoBehaviour
{
    [SerializeField]
    GameObject particles;
    [SerializeField]
    TweenAlpha tweenAlpha;

    bool particlePlaying;
    [SerializeField]
    float particlePlayingTime = 0.6f;
    [SerializeField]
    float slashDeltaTime = 0.25f;

    // Use this for initialization
    void Start()
    {
        tweenAlpha.AddOnFinished(new EventDelegate(this, "PlayParticle"));
    }

    // Update is called once per frame
    void Update()
    {
        if (particlePlaying)
        {
            particlePlayingTime -= Time.deltaTime;
            slashDeltaTime -= Time.deltaTime;
        }
        if (particlePlayingTime <= 0)
        {
            // The finish handler is swapped so that the reversed tween ends in PlayComplete
            // instead of starting the particles again.
            tweenAlpha.onFinished.Clear();
            tweenAlpha.AddOnFinished(new EventDelegate(this, "PlayComplete"));
            tweenAlpha.PlayReverse();
            particlePlaying = false;
        }
        if (slashDeltaTime <= 0)
        {
            ContainerWidgets.Instance.ShakeCamera();
            AudioManager.Instance.Play(GameClip.SkillSlashDown2);
            // The large value keeps the second hit from repeating; this countdown also stops once
            // particlePlaying is cleared.
            slashDeltaTime = 9999;
        }
    }

    void PlayParticle()
    {
        particles.SetActive(true);
        particlePlaying = true;
        ContainerWidgets.Instance.ShakeCamera();
        AudioManager.Instance.Play(GameClip.SkillSlashDown1);
    }

    void PlayComplete()
    {
        Destroy(gameObject);
    }
}
