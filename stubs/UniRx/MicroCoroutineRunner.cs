// Stand-in for UniRx's main-thread dispatcher: not the real library. Runs UniRx's coroutines on the engine's frames.
using System.Collections;
using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// Hidden object whose coroutines carry the Delay timers and micro coroutines; made again
    /// when the engine has destroyed it.
    /// </summary>
    public class MicroCoroutineRunner : MonoBehaviour
    {
        static MicroCoroutineRunner instance;

        public static void Run(IEnumerator coroutine)
        {
            if (instance == null)
                instance = new GameObject("UniRx.MicroCoroutineRunner").AddComponent<MicroCoroutineRunner>();
            instance.StartCoroutine(coroutine);
        }
    }
}
