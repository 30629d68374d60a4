/*
 * Shows queued speech bubbles one at a time, each with optional text, image and talk sound. The
 * Queue overloads funnel into QueueBubbleInternal, which settles the sound and enqueues. Update
 * then dequeues through TryShowNext whenever nothing is showing, and advances or hides when the
 * auto-close timer runs out or input is pressed. The showing flag and the queue together drive
 * both Update and IsTalking.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CharacterTalkBubble : MonoBehaviour
{
    public class TalkBubbleContents
    {
        public string text;
        public AudioClip talkSound;
        public Sprite image;

        public TalkBubbleContents(string text, AudioClip talkSound, Sprite image)
        {
            this.text = text;
            this.talkSound = talkSound;
            this.image = image;
        }
    }

    [SerializeField] private RectTransform textBoxRoot = null;
    [SerializeField] private TextMeshProUGUI textBox = null;
    [SerializeField] private Image image = null;

    [SerializeField] private AudioSource audioSource = null;
    [SerializeField] private AudioClip[] randomTalkSounds = null;

    /// <summary>
    /// Bubbles waiting behind the one currently displayed.
    /// </summary>
    private Queue<TalkBubbleContents> nextBubbles = new Queue<TalkBubbleContents>();
    /// <summary>
    /// Seconds left before the shown bubble auto-advances; set by TryShowNext and counted down in
    /// Update.
    /// </summary>
    private float autoCloseTimeOut;

    private const float timePerWord = 0.5f;
    private const float minAutoCloseTime = 5;

    private bool showing = false;

    /// <summary>
    /// True while a bubble is visible or any are still waiting, so callers see talking as ongoing
    /// between bubbles.
    /// </summary>
    public bool IsTalking => showing || nextBubbles.Count > 0;

    private AudioClip lastRandomClip;

    public event Action onStartedBubble;

    void Start()
    {
        Hide();
    }

    public void Hide()
    {
        textBoxRoot.gameObject.SetActive(false);
        showing = false;
    }

    public void QueueBubbleFromLocalizationKey(string key, bool useTalkSound = true, params string[] variableStrings)
    {
        QueueBubbleInternal(UITextUtil.ParseUIText(key, variableStrings), null, null, useTalkSound);
    }

    public void QueueBubbleFromLocalizationKey(string key, AudioClip clip, params string[] variableStrings)
    {
        QueueBubbleInternal(UITextUtil.ParseUIText(key, variableStrings), clip, null);
    }

    public void QueueBubble(string text, bool useTalkSound = true)
    {
        QueueBubbleInternal(text, null, null, useTalkSound);
    }

    public void QueueBubble(string text, AudioClip clip)
    {
        QueueBubbleInternal(text, clip, null);
    }

    public void QueueBubble(string text, Sprite image)
    {
        QueueBubbleInternal(text, null, image);
    }

    public void QueueBubble(string text, Sprite image, bool useTalkSound = true)
    {
        QueueBubbleInternal(text, null, image, useTalkSound);
    }

    public void QueueBubble(AudioClip clip, Sprite image)
    {
        QueueBubbleInternal(string.Empty, clip, image);
    }

    public void QueueBubble(Sprite image)
    {
        QueueBubbleInternal(string.Empty, null, image);
    }

    private void QueueBubbleInternal(string text, AudioClip clip, Sprite image, bool useTalkSound = true)
    {
        // With useTalkSound false any clip is dropped; otherwise a missing clip is replaced by a
        // random talk sound, which may still be null if none are set.
        if (useTalkSound)
        {
            if (clip == null)
            {
                clip = GetRandomTalkSound();
            }
        }
        else
        {
            clip = null;
        }

        nextBubbles.Enqueue(new TalkBubbleContents(text, clip, image));
    }

    private void Update()
    {
        if (!showing && nextBubbles.Count > 0)
        {
            TryShowNext();
        }

        if (!showing)
            return;

        if (autoCloseTimeOut > 0)
        {
            autoCloseTimeOut -= Time.deltaTime;
        }

        // Input skips ahead immediately; when the queue is empty the bubble closes instead.
        if (autoCloseTimeOut <= 0 || InputManager.Down)
        {
            if (nextBubbles.Count <= 0)
                Hide();
            else
                TryShowNext();
        }
    }

    private void TryShowNext()
    {
        if (nextBubbles.Count <= 0)
            return;

        TalkBubbleContents talkBubbleContents = nextBubbles.Dequeue();

        textBox.gameObject.SetActive(!string.IsNullOrEmpty(talkBubbleContents.text));
        image.gameObject.SetActive(talkBubbleContents.image != null);

        textBox.text = talkBubbleContents.text;
        this.image.sprite = talkBubbleContents.image;
        // Disabling and re-enabling the root, even when already active, makes components on it run
        // their disable and enable callbacks again for the new bubble.
        textBoxRoot.gameObject.SetActive(false);
        textBoxRoot.gameObject.SetActive(true);

        // A bubble shows at least 5 seconds: 20 words give 10 seconds, 4 words give 5.
        autoCloseTimeOut = Mathf.Max(minAutoCloseTime, timePerWord * CountWords(talkBubbleContents.text));
        showing = true;

        if (audioSource != null && talkBubbleContents.talkSound != null)
        {
            audioSource.PlayOneShot(talkBubbleContents.talkSound);
        }

        onStartedBubble?.Invoke();
    }

    private AudioClip GetRandomTalkSound()
    {
        if (randomTalkSounds == null || randomTalkSounds.Length < 1)
        {
            return null;
        }
        
        int i = UnityEngine.Random.Range(0, randomTalkSounds.Length);
        var clip = randomTalkSounds[i];
        // Avoids the same clip twice in a row by stepping to the next index, wrapping to 0; with
        // three clips, a repeat at index 2 becomes index 0.
        if (lastRandomClip != null && clip == lastRandomClip && randomTalkSounds.Length > 1)
        {
            i++;
            if (i >= randomTalkSounds.Length)
                i = 0;
            clip = randomTalkSounds[i];
        }

        lastRandomClip = clip;

        return clip;
    }
    
    private static int CountWords(string input)
    {
        if (string.IsNullOrEmpty(input))
            return 0;

        int wordCount = 0;

        // Counts each whitespace followed by a letter, digit or punctuation, then adds one for the
        // first word when the text is longer than two characters: "Hi there" gives 2, but "Hi"
        // gives 0.
        for (int i = 1; i < input.Length; i++)
        {
            if (char.IsWhiteSpace(input[i - 1]))
            {
                if (char.IsLetterOrDigit(input[i]) || char.IsPunctuation(input[i]))
                {
                    wordCount++;
                }
            }
        }

        if (input.Length > 2)
        {
            wordCount++;
        }
        
        return wordCount;
    }
}
