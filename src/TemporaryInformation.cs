using UnityEngine;

/// <summary>
/// Holds values handed between scenes in memory only; nothing here is persisted.
/// </summary>
public class TemporaryInformation {

	private static TemporaryInformation _sharedInformation; 
	
	public TemporaryInformation()
	{
		
	}
	
	public static TemporaryInformation SharedInformation
	{
		get
		{
			if(_sharedInformation == null)
			{
				_sharedInformation = new TemporaryInformation();
			}
			
			return _sharedInformation;
		}
	}

	public string TargetLevelName{get;set;}

	/// <summary>
	/// True when the loader should restore the saved game instead of starting the target level
	/// fresh.
	/// </summary>
	public bool LoadSave{get;set;}
}
