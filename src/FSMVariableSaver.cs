/*
 * Saves and restores chosen bool and int variables of the PlayMakerFSM on the same object as a
 * JSON string. The string is keyed by a persistent Guid, so SaveManager can match the saved text
 * back to this component. Serialize reads each listed name into a name/value record, and
 * Deserialize writes the records back by name.
 */
using System;
using HutongGames.PlayMaker;
using LitJson;
using UnityEngine;

[RequireComponent(typeof(PlayMakerFSM))]
public class FSMVariableSaver : MonoBehaviour, ISaveable {
    [HideInInspector]
    [SerializeField]
    private string _textId;

    public string[] BoolVariables;
    public string[] IntVariables;

    private Guid _id;
    /// <summary>
    /// Parses _textId into _id on first read, since only the text form is a serialized field; it
    /// stays Guid.Empty until Generate has run, and SaveManager skips objects with that Id.
    /// </summary>
    public Guid Id {
        get {
            if ( _id == Guid.Empty && !string.IsNullOrEmpty( _textId ) ) {
                _id = new Guid( _textId );
            }
            return _id;
        }
    }

    public void Generate() {
        _id = Guid.NewGuid();
        // Storing the text keeps the new Id with the scene or prefab.
        _textId = Id.ToString();
    }

    public string Serialize() {
        PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
        
        // Each slot keeps the index of its name, and a name the FSM reports as IsNone leaves its
        // slot null. For example, names {"a","b"} with "b" absent give [{a,…}, null], and
        // Deserialize skips the null.
        BoolVariableFormat[] boolVars = new BoolVariableFormat[BoolVariables.Length];
        for ( int i = 0; i < BoolVariables.Length; i++ ) {
            FsmBool boolVariable = fsm.FsmVariables.FindFsmBool( BoolVariables[i] );
            if ( boolVariable.IsNone ) {
                continue;
            }
            boolVars[i] = new BoolVariableFormat {Name = BoolVariables[i], Value = boolVariable.Value};
        }
        IntVariableFormat[] intVars = new IntVariableFormat[IntVariables.Length];
        for (int i = 0; i < IntVariables.Length; i++ ) {
            FsmInt intVariable = fsm.FsmVariables.FindFsmInt(IntVariables[i]);
            if ( intVariable.IsNone ) {
                continue;
            }
            intVars[i] = new IntVariableFormat { Name = IntVariables[i], Value = intVariable.Value };
        }

        VariableFormat format = new VariableFormat {Bools = boolVars, Ints = intVars};
        return JsonMapper.ToJson( format );
    }

    public void Deserialize( string node ) {
        PlayMakerFSM fsm = GetComponent<PlayMakerFSM>();
        Debug.Log( node );
        VariableFormat format = JsonMapper.ToObject<VariableFormat>( node );
        foreach ( BoolVariableFormat variable in format.Bools ) {
            // Null entries are the slots Serialize left for variables that were absent.
            if ( variable == null ) {
                continue;
            }
            fsm.FsmVariables.FindFsmBool( variable.Name ).Value = variable.Value;
        }
        foreach (IntVariableFormat variable in format.Ints) {
            if ( variable == null ) {
                continue;
            }
            fsm.FsmVariables.FindFsmInt(variable.Name).Value = variable.Value;
        }
    }

    private class VariableFormat {
        public BoolVariableFormat[] Bools { get; set; }
        public IntVariableFormat[] Ints { get; set; }
    }

    private class BoolVariableFormat {
        public string Name { get; set; }
        public bool Value { get; set; }
    }

    private class IntVariableFormat {
        public string Name { get; set; }
        public int Value { get; set; }
    }
}
