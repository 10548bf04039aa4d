using System;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Base
{
    public static class CoroutineHelper
    {
        public static IEnumerator PauseDo(Action action, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
