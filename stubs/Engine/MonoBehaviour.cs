// Stand-in for the game engine (UnityEngine): MonoBehaviour, coroutines and yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		/// <summary>Runs the routine up to its first yield now; it resumes after Update (null/0: next frame, WaitForSeconds: scaled time).</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(routine);
			m_Coroutines.Add(co);
			Player.Advance(this, co);
			return co;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in m_Coroutines)
				co.m_Done = true;
			m_Coroutines.Clear();
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly IEnumerator m_Routine;
		internal bool m_Done;
		internal int m_Frame;        // frame of the last resume
		internal double m_WakeTime;  // game time a WaitForSeconds ends

		internal Coroutine(IEnumerator routine) { m_Routine = routine; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
