// Stand-in for the MobileNativeRateUs native rate-us popup: no device dialog, it logs the question and answers at once.
using System;
using UnityEngine;

public enum MNDialogResult
{
    RATED,
    REMIND,
    DECLINED
}

public class MobileNativeRateUs
{
    /// <summary>
    /// The player's answer to every popup: Later unless the host or a test sets another.
    /// </summary>
    public static MNDialogResult answer = MNDialogResult.REMIND;

    public event Action<MNDialogResult> OnComplete;

    readonly string title, message, rate, later, never;
    string appleId, androidAppUrl;

    public MobileNativeRateUs(string title, string message, string rate, string later, string never)
    {
        this.title = title;
        this.message = message;
        this.rate = rate;
        this.later = later;
        this.never = never;
    }

    public void SetAppleId(string id)
    {
        appleId = id;
    }

    public void SetAndroidAppUrl(string url)
    {
        androidAppUrl = url;
    }

    public void Start()
    {
        Debug.Log("Rate us: " + title + " " + message + " [" + rate + " / " + later + " / " + never + "] -> " + answer);
        if (answer == MNDialogResult.RATED)
        {
            Debug.Log("Rate us: opens " + (Application.platform == RuntimePlatform.IPhonePlayer ? appleId : androidAppUrl));
        }
        if (OnComplete != null)
        {
            OnComplete(answer);
        }
    }
}
