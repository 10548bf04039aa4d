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
            // Polled once a second; once the FSM bool is true the particles stop and polling ends.
            yield return new WaitForSeconds(1f);
            var var = FSM.FsmVariables.GetFsmBool(VarName);
            if (var != null && var.Value)
            {
                particleSystem.Stop();
                break;
            }
            
        }
    }
}
