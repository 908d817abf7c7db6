/*
 * Screen fade controller kept alive across scene loads as the single Fade instance. Each fade
 * starts an iTween value tween on this object that feeds an alpha into UpdateFade or
 * UpdateWhiteFade, which write it to the filter's or the white filter's material. A completion
 * handler then may hide the filter and sends the stored callback message. The callback target and
 * method name are shared fields, so starting another fade before one completes replaces the first
 * one's callback.
 */
using UnityEngine;
using System.Collections;

public class Fade : Singleton<Fade>
{
    [SerializeField]
    GameObject filter;
    [SerializeField]
    GameObject m_WhiteFilter;
    GameObject mCallbackTarget;
    string mCallbackMethodName;

    float defaultFadeTime = 0.5f;

    void Awake()
    {
        // Any copy that is not Singleton's Instance destroys itself; only the Instance is kept
        // across scene loads.
        if (this == Instance)
        {
            DontDestroyOnLoad(gameObject);
        }
        else
            Destroy(gameObject);
    }

    public float DefaultFadeTime { get { return defaultFadeTime; } }

    public void FadeIn()
    {
        FadeIn(defaultFadeTime);
    }

    public void FadeIn(float time)
    {
        FadeIn(time, null, null);
    }

    /// <summary>
    /// A fade in runs alpha from 1 to 0 and does not activate the filter; CompleteFadeIn
    /// deactivates it, so the filter must already be showing for anything to be seen.
    /// </summary>
    public void FadeIn(float time, GameObject callbackTarget, string callbackMethodName)
    {
        mCallbackTarget = callbackTarget;
        mCallbackMethodName = callbackMethodName;

        Hashtable hash = new Hashtable();
        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", time);
        hash.Add("ignoretimescale", true);
        hash.Add("oncompletetarget", gameObject);
        hash.Add("onupdate", "UpdateFade");
        hash.Add("oncomplete", "CompleteFadeIn");
        iTween.ValueTo(gameObject, hash);

        if(Singleton<NCMBEventManager>.IsAlive)
        {
            Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_Load(0);
        }
    }

    /// <summary>
    /// Holds alpha at 1 for the given time with no callback, keeping the filter fully opaque;
    /// CompleteInitFade does nothing.
    /// </summary>
    public void InitFade(float time)
    {
        mCallbackTarget = null;
        mCallbackMethodName = null;

        Hashtable hash = new Hashtable();
        hash.Add("from", 1.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", time);
        hash.Add("ignoretimescale", true);
        hash.Add("oncompletetarget", gameObject);
        hash.Add("onupdate", "UpdateFade");
        hash.Add("oncomplete", "CompleteInitFade");
        iTween.ValueTo(gameObject, hash);
    }


    public void FadeOut()
    {
        FadeOut(defaultFadeTime);
    }

    public void FadeOut(float time)
    {
        FadeOut(time, null, null);
    }

    /// <summary>
    /// A fade out runs alpha from 0 to 1 and activates the filter at once; the filter stays active
    /// after completion until a fade in ends.
    /// </summary>
    public void FadeOut(float time, GameObject callbackTarget, string callbackMethodName)
    {
        mCallbackTarget = callbackTarget;
        mCallbackMethodName = callbackMethodName;

        Hashtable hash = new Hashtable();
        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", time);
        hash.Add("ignoretimescale", true);
        hash.Add("oncompletetarget", gameObject);
        hash.Add("onupdate", "UpdateFade");
        hash.Add("oncomplete", "CompleteFadeOut");
        iTween.ValueTo(gameObject, hash);

        filter.SetActive(true);
    }

    public void WhiteFadeOut()
    {
        WhiteFadeOut(defaultFadeTime);
    }

    public void WhiteFadeOut(float time)
    {
        WhiteFadeOut(time, null, null);
    }

    /// <summary>
    /// Works like FadeOut but on the white filter, which is shown immediately and stays active
    /// until WhiteFadeIn completes.
    /// </summary>
    public void WhiteFadeOut(float time, GameObject callbackTarget, string callbackMethodName)
    {
        mCallbackTarget = callbackTarget;
        mCallbackMethodName = callbackMethodName;

        Hashtable hash = new Hashtable();
        hash.Add("from", 0.0f);
        hash.Add("to", 1.0f);
        hash.Add("time", time);
        hash.Add("ignoretimescale", true);
        hash.Add("oncompletetarget", gameObject);
        hash.Add("onupdate", "UpdateWhiteFade");
        hash.Add("oncomplete", "CompleteWhiteOut");
        iTween.ValueTo(gameObject, hash);

        m_WhiteFilter.SetActive(true);
    }

    public void WhiteFadeIn()
    {
        WhiteFadeIn(defaultFadeTime);
    }

    public void WhiteFadeIn(float time)
    {
        WhiteFadeIn(time, null, null);
    }

    /// <summary>
    /// This does not activate the white filter; it only fades whatever is currently shown back to
    /// transparent.
    /// </summary>
    public void WhiteFadeIn(float time, GameObject callbackTarget, string callbackMethodName)
    {
        mCallbackTarget = callbackTarget;
        mCallbackMethodName = callbackMethodName;

        Hashtable hash = new Hashtable();
        hash.Add("from", 1.0f);
        hash.Add("to", 0.0f);
        hash.Add("time", time);
        hash.Add("ignoretimescale", true);
        hash.Add("oncompletetarget", gameObject);
        hash.Add("onupdate", "UpdateWhiteFade");
        hash.Add("oncomplete", "CompleteWhiteIn");
        iTween.ValueTo(gameObject, hash);
    }

    /// <summary>
    /// Writes the tweened alpha into the filter material; Renderer.material gives this renderer its
    /// own material instance.
    /// </summary>
    void UpdateFade(float alpha)
    {
        Color color = filter.GetComponent<Renderer>().material.color;
        color.a = alpha;
        filter.GetComponent<Renderer>().material.color = color;
    }

    void UpdateWhiteFade(float alpha)
    {
        Color color = m_WhiteFilter.GetComponent<Renderer>().material.color;
        color.a = alpha;
        m_WhiteFilter.GetComponent<Renderer>().material.color = color;
    }

    void CompleteFadeIn()
    {
		Singleton<DebugManager>.Instance.DebugLog("CompleteFadeIn");

        filter.SetActive(false);

        // The callback runs only when both a target and a non-empty method name were supplied;
        // SendMessage then calls that method on the target's components.
        if (mCallbackTarget == null || mCallbackMethodName == null || mCallbackMethodName.Length == 0)
        {
            return;
        }

        mCallbackTarget.SendMessage(mCallbackMethodName);
    }

    void CompleteFadeOut()
    {
		Singleton<DebugManager>.Instance.DebugLog("CompleteFadeOut");

        if (mCallbackTarget == null || mCallbackMethodName == null || mCallbackMethodName.Length == 0)
        {
            return;
        }

        mCallbackTarget.SendMessage(mCallbackMethodName);
    }

    void CompleteWhiteIn()
    {
        m_WhiteFilter.SetActive(false);

        if (mCallbackTarget == null || mCallbackMethodName == null || mCallbackMethodName.Length == 0)
        {
            return;
        }

        mCallbackTarget.SendMessage(mCallbackMethodName);        
    }

    void CompleteWhiteOut()
    {
        if (mCallbackTarget == null || mCallbackMethodName == null || mCallbackMethodName.Length == 0)
        {
            return;
        }

        mCallbackTarget.SendMessage(mCallbackMethodName);
    }

    void CompleteInitFade()
    {
    }
}
