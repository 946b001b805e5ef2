/*
 * Central hub for seal-death, new-round and special-event notifications, which other code reaches
 * through the static instance set in Awake. Announce methods raise static events only when
 * subscribers exist. The two event-announce methods also flip a flag that IsInSpecialEvent
 * reports. Reset rewinds and hides the three special-event objects, and SetMaxPower runs a timed
 * show-and-hide tween.
 */
using UnityEngine;
using System.Collections;

public class EventManager : MonoBehaviour
{

    public static EventManager instance;
    public AddisonSpecialEvent addison;
    public CradSpecialEvent crad;
    public OctoberSpecialEvent october;
    public TweenPosition maxPowerTween;
    private bool _inSpecialEvent;

    public delegate void SealDied();
    public delegate void NewRound();
    public delegate void EventStart(SealState state);
    public delegate void EventEnd(SealState state);

    public static event SealDied onSealDied;
    public static event SealDied onNewRound;
    public static event EventStart onEventStart;
    public static event EventEnd onEventEnd;

    void Awake()
    {
        EventManager.instance = this;    
    }

    void Start()
    {
        Reset();
    }

    public void Reset()
    {
        // Rewind each tween before deactivating it, so a later activation plays forward from the
        // start.
        addison.tween.ResetForForward();
        crad.tween.ResetForForward();
        october.tween.ResetForForward();
        addison.gameObject.SetActive(false);
        crad.gameObject.SetActive(false);
        october.gameObject.SetActive(false);
    }

    public void AnnounceSealDied()
    {
        if(onSealDied != null)
            onSealDied();        
    }

    public void AnnounceNewRound()
    {
        if(onNewRound != null)
            onNewRound();
    }

    public void AnnounceEventStart(SealState state)
    {
        if(onEventStart != null)
            onEventStart(state);
        // The flag is set only after subscribers run, so a handler that calls IsInSpecialEvent
        // during onEventStart still sees false.
        this._inSpecialEvent = true;
    }
    public void AnnounceEventEnd(SealState state)
    {
        if(onEventEnd != null)
            onEventEnd(state);
        this._inSpecialEvent = false;
    }

    public bool IsInSpecialEvent()
    {
        return this._inSpecialEvent;
    }

    public void SetMaxPower()
    {
        // Started by method name as a string, so renaming ShowMaxPower would stop this from
        // finding it.
        StartCoroutine("ShowMaxPower");
    }

    IEnumerator ShowMaxPower()
    {
        this.maxPowerTween.gameObject.SetActive(true);
        this.maxPowerTween.ResetForForward();
        this.maxPowerTween.PlayForward();

        // With a duration of 0.5, the banner animates in for 0.5 s, holds for 1 s, then reverses
        // for 0.5 s, about 2 s in all.
        yield return new WaitForSeconds(this.maxPowerTween.duration);

        yield return new WaitForSeconds(1);

        this.maxPowerTween.PlayReverse();

        yield return new WaitForSeconds(this.maxPowerTween.duration);

        this.maxPowerTween.gameObject.SetActive(false);
    }
}
