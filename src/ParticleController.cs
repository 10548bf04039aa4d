/*
 * Polls a bool variable of the given PlayMaker FSM once per second. The first time it is true, it
 * stops this object's particle system and ends the polling.
 */
using UnityEngine;
using System.Collections;

public class ParticleController : MonoBehaviour
{
    public string VarName;

    public PlayMakerFSM FSM;

	// Use this for initialization
	void Start ()
	{
 
	    StartCoroutine(Check());
	}

    IEnumerator Check()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so polling halts while TimeExtension has time
            // paused.
            yield return new WaitForSeconds(1f);
            var variable = FSM.FsmVariables.GetFsmBool(VarName);
            if (variable != null && variable.Value)
            {
                particleSystem.Stop();
                break;
            }
            
        }
    }
}
