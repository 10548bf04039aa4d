/*
 * Starts the background sound sequence named by SequenceName when the object starts.
 */
using UnityEngine;

public class StartMusic : MonoBehaviour 
{
	public string SequenceName;

	private void Start()
	{
		SoundManager.SharedManager.PlayBackgroundSequence( SequenceName );
	}
}
