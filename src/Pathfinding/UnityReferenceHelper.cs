using UnityEngine;

namespace Pathfinding {
	/** Holds a GUID. This component will be automatically added to any graphs which either has a custom guidConnection function or persists between game sessions. **/
	[ExecuteInEditMode]
	public class UnityReferenceHelper : MonoBehaviour {
		[HideInInspector]
		[SerializeField]
		private string guid;

		public string GetGUID () {
			return guid;
		}
		
		/// <summary>
		/// Awake also runs Reset, so a missing or duplicated GUID is fixed when the object loads,
		/// not only when the component is added.
		/// </summary>
		public void Awake () {
			Reset ();
		}

		public void Reset () {
			if (guid == null || guid == string.Empty) {
				guid = Pathfinding.Util.Guid.NewGuid().ToString();
				Debug.Log("Created new GUID - " + guid);
			} else {
				// A GUID already held by another loaded helper is replaced, so no two share one.
				UnityReferenceHelper[] ios = FindObjectsOfType(typeof(UnityReferenceHelper)) as UnityReferenceHelper[];
				for (int i = 0; i < ios.Length; i++) {
					if (ios[i] != this && guid == ios[i].guid) {
						guid = Pathfinding.Util.Guid.NewGuid().ToString();
						Debug.Log("Created new GUID - " + guid);
						break;
					}
				}
			}
		}
	}
}
