// Stand-in for the Unity engine: coroutine handles and yield instructions (WaitForSeconds on the simulated
// clock, WaitForEndOfFrame) and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal int m_WaitFrame;
        internal float m_WaitUntil;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }


    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Unlike Unity's AsyncOperation, this one has no allowSceneActivation, priority or completed
    /// event, and it finishes only through Complete.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal float m_Progress;
        bool m_Done;
        public bool isDone => m_Done;
        public float progress => m_Progress;
        internal void Complete() { m_Progress = 1f; m_Done = true; }
    }
}
