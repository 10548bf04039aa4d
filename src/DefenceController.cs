/*
 * Runs a timed shield. A button press spends one "Shield" currency unit through Unibiller, or
 * nothing when UseCurrency is off, then sends StartDefenceEvent to every listed PlayMaker FSM.
 * When the countdown in Time runs out, it sends CompleteDefenceEvent. The balance label shows the
 * currency count, or is made transparent when currency isn't used. Without enough balance the shop
 * opens instead.
 */
#pragma warning disable 618
using System.Collections;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class DefenceController : MonoBehaviour
{
    public PlayMakerFSM[] FSMs;
    public string StartDefenceEvent;
    public string CompleteDefenceEvent;
    public bool DefenceActive;
    public float Time;
    public tk2dUIItem ShieldButton;
    public tk2dTextMesh Balance;
    public ShopController Shop;
    public ParticleSystem ParticleSystem;
    public AudioClip Sound;
    public bool UseCurrency = true;

    // Use this for initialization
    void Start()
    {
        if (!Unibiller.Initialised && UseCurrency)
        {
            if (Application.isEditor)
            {
                Debug.Log("Init unibill");
                Unibiller.Initialise();
            }
            // Returns before the click handler is attached, so this instance does not react to the
            // button when billing wasn't ready at Start; in the editor it only starts
            // initialising.
            return;
        }

        ShieldButton.OnClick += () => ActivateDefence();
        if (UseCurrency && Unibiller.Initialised)
        {
            Balance.text = Unibiller.GetCurrencyBalance("Shield").ToString();
        }
        else
        {
            Balance.color = Color.clear;
        }
    }



    // Update is called once per frame
    void Update()
    {
        if (!DefenceActive) return;
        Time -= UnityEngine.Time.deltaTime;
        if (Time <= 0)
        {
            DeactivateDefence();
        }
    }

    private void ActivateDefence()
    {
        if (!Unibiller.Initialised && UseCurrency) return;

        // A press during an active shield does nothing, so no second unit is spent.
        if (DefenceActive) return;

        decimal currency = new decimal(0);
        // The sound plays before the balance check, so it is heard even when the shop opens.
        SoundManager.SharedManager.PlayEffect2D(Sound, 1);
        if (UseCurrency)
        {
            currency = Unibiller.GetCurrencyBalance("Shield");
            if (currency < new decimal(1))
            {
                Shop.Show();
                return;
            }

            // If debiting fails, nothing else happens and the shield stays off.
            if (!Unibiller.DebitBalance("Shield", new decimal(1))) return;
            currency = Unibiller.GetCurrencyBalance("Shield");
            Balance.text = currency.ToString();
        }
        else
        {
            Balance.color = Color.clear;
        }
        var checkpointCurrent = FsmVariables.GlobalVariables.FindFsmInt("CheckpointCurrent");
        if (!checkpointCurrent.IsNone)
        {
            FlurryManager.logEvent("Use shield",
                new Hashtable()
                {
                    {"Level", Application.loadedLevelName },
                    {"TimeSinceStartup", UnityEngine.Time.realtimeSinceStartup },
                    {"Checkpoint", checkpointCurrent},
                    {"Balance", currency }
                });
        }
        
        StartCoroutine(PlayOnce());

        DefenceActive = true;
        // The countdown always restarts at 300 seconds, replacing whatever Time held.
        Time = 300;
        foreach (var fsm in FSMs)
        {

            fsm.SendEvent(StartDefenceEvent);
        }
    }

    IEnumerator PlayOnce()
    {
        // Emission runs for a single frame, giving one short burst.
        ParticleSystem.Play();
        yield return null;
        ParticleSystem.Stop();
    }

    private void DeactivateDefence()
    {
        DefenceActive = false;
        foreach (var fsm in FSMs)
        {
            fsm.SendEvent(CompleteDefenceEvent);
        }
    }

    public void UpdateBallance()
    {
        if (UseCurrency && Unibiller.Initialised)
        {
            Balance.text = Unibiller.GetCurrencyBalance("Shield").ToString();
        }
        else
        {
            Balance.color = Color.clear;
        }
    }
}
