/*
 * Coroutine helpers that wait waitTime seconds and then invoke an action with zero to three
 * arguments. The returned IEnumerator does nothing on its own and must be run, for example with
 * StartCoroutine; the arguments are captured when the method is called, not when the action runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class MonoBehaviorExtentsion
{
	/// <summary>
	/// 指定した時間だけ処理を遅らせるメソッド
	/// </summary>
	/// <param name="waitTime">待たせる時間 sec(ex 5.0f)</param>
	/// <param name="action">遅らせる処理 Action型(ex obj => hoge(obj) or (obj) => { hoge(obj); piyo(obj); })</param>
	/// <returns>IEnumerator</returns>
	public static IEnumerator DelayMethod<T1, T2, T3>(this MonoBehaviour mono, float waitTime, System.Action<T1, T2, T3> action, T1 t1, T2 t2, T3 t3)
	{
		// WaitForSeconds counts scaled time, so with Time.timeScale at 0.5 a 2-second delay takes
		// 4 real seconds.
		yield return new WaitForSeconds(waitTime);
		action(t1, t2, t3);
	}

	public static IEnumerator DelayMethod<T1, T2>(this MonoBehaviour mono, float waitTime, System.Action<T1, T2> action, T1 t1, T2 t2)
	{
		yield return new WaitForSeconds(waitTime);
		action(t1, t2);
	}

	public static IEnumerator DelayMethod<T>(this MonoBehaviour mono, float waitTime, System.Action<T> action, T t)
	{
		yield return new WaitForSeconds(waitTime);
		action(t);
	}

	public static IEnumerator DelayMethod(this MonoBehaviour mono, float waitTime, System.Action action)
	{
		yield return new WaitForSeconds(waitTime);
		action();
	}
}
