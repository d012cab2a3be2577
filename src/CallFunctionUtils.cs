using System;
using System.Collections;
using UnityEngine;

public static class CallFunctionUtils {

    /// <summary>
    /// Calls action after the given seconds, by a coroutine on context.
    /// </summary>
    public static void CallDelay(MonoBehaviour context, float seconds, Action action) {
        context.StartCoroutine(Delay(seconds, action));
    }

    static IEnumerator Delay(float seconds, Action action) {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
