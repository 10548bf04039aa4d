/*
 * Saves and restores named PlayMaker global bool and int variables as JSON through the ISaveable
 * members. Awake first resets each listed global to false or 0. Serialize writes the current
 * values into arrays parallel to the name lists, and Deserialize writes them back by name. Id is a
 * Guid kept as text in a serialized field, and Generate assigns a fresh one.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;
using LitJson;

public class FSMGlobalVariableSaver : MonoBehaviour, ISaveable
{
    private class VariableFormat
    {
        public BoolVariableFormat[] Bools { get; set; }
        public IntVariableFormat[] Ints { get; set; }
    }

    private class BoolVariableFormat
    {
        public string Name { get; set; }
        public bool Value { get; set; }
    }

    private class IntVariableFormat
    {
        public string Name { get; set; }
        public int Value { get; set; }
    }

    /// <summary>
    /// Text form of Id; Unity stores this string, while the private Guid field has no
    /// SerializeField and is not kept.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private string _textId;

    private Guid _id;

    public string[] BoolVariables;

    public string[] IntVariables;

    void Awake()
    {
        foreach(var varName in BoolVariables)
        {
            FsmVariables.GlobalVariables.FindFsmBool(varName).Value = false;
        }

        foreach (var varName in IntVariables)
        {
            FsmVariables.GlobalVariables.FindFsmInt(varName).Value = 0;
        }
    }

    public Guid Id
    {
        get
        {
            // Parsed once from _textId and cached; with no text, Guid.Empty is returned.
            if (_id == Guid.Empty && !string.IsNullOrEmpty(_textId))
            {
                _id = new Guid(_textId);
            }

            return _id;
        }
    }
    public void Generate()
    {
        _id = Guid.NewGuid();
        // Reads Id back, which now returns the new _id, so the stored text matches it.
        _textId = Id.ToString();
    }
    public string Serialize()
    {
        var boolVars = new BoolVariableFormat[BoolVariables.Length];
        for (int i = 0; i < BoolVariables.Length; i++)
        {
            var boolVariable = FsmVariables.GlobalVariables.FindFsmBool(BoolVariables[i]);
            // A global missing from PlayMaker leaves a null slot, giving for example
            // {"Bools":[null,{"Name":"b","Value":true}],"Ints":[]}; Deserialize skips such nulls.
            if (boolVariable.IsNone)
                continue;
            boolVars[i] = new BoolVariableFormat() {Name = BoolVariables[i], Value = boolVariable.Value};
        }

        var intVars = new IntVariableFormat[IntVariables.Length];
        for (int i = 0; i < IntVariables.Length; i++)
        {
            var intVariable = FsmVariables.GlobalVariables.FindFsmInt(IntVariables[i]);
            if (intVariable.IsNone)
                continue;
            intVars[i] = new IntVariableFormat() { Name = IntVariables[i], Value = intVariable.Value };
        }
        var format = new VariableFormat() { Bools = boolVars, Ints = intVars};

        return JsonMapper.ToJson(format);
    }
    public void Deserialize(string node)
    {
        // Logs the raw JSON before it is parsed.
        Debug.Log(node);
        var format = JsonMapper.ToObject<VariableFormat>(node);
        foreach (var boolVariableFormat in format.Bools)
        {
            if (boolVariableFormat == null)
                continue;
            FsmVariables.GlobalVariables.FindFsmBool(boolVariableFormat.Name).Value = boolVariableFormat.Value;
        }

        foreach (var intVariableFormat in format.Ints)
        {
            if (intVariableFormat == null)
                continue;
            FsmVariables.GlobalVariables.FindFsmInt(intVariableFormat.Name).Value = intVariableFormat.Value;
        }
    }
}
