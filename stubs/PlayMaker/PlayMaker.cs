// Stand-in for PlayMaker: state machines (FSMs) with their bool and int variables; events are printed.
using System;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public FsmVariables FsmVariables = new FsmVariables();

    public void SendEvent(string eventName)
    {
        Debug.Log("FSM " + name + ": " + eventName);
    }
}

namespace HutongGames.PlayMaker
{
    public class FsmVariables
    {
        public static FsmVariables GlobalVariables = new FsmVariables();

        public FsmBool[] BoolVariables = new FsmBool[0];
        public FsmInt[] IntVariables = new FsmInt[0];

        public FsmBool GetFsmBool(string name)
        {
            return Array.Find(BoolVariables, v => v.Name == name);
        }

        // An unknown name answers a variable that IsNone; setting its Value changes nothing.
        public FsmBool FindFsmBool(string name)
        {
            return GetFsmBool(name) ?? new FsmBool(name) { IsNone = true };
        }

        public FsmInt FindFsmInt(string name)
        {
            return Array.Find(IntVariables, v => v.Name == name) ?? new FsmInt(name) { IsNone = true };
        }
    }

    public class FsmBool
    {
        public FsmBool(string name) { Name = name; }
        public string Name { get; set; }
        public bool Value { get; set; }
        public bool IsNone { get; set; }
        public override string ToString() { return Value.ToString(); }
    }

    public class FsmInt
    {
        public FsmInt(string name) { Name = name; }
        public string Name { get; set; }
        public int Value { get; set; }
        public bool IsNone { get; set; }
        public override string ToString() { return Value.ToString(); }
    }
}
