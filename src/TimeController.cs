/*
 * Provides coroutine helpers for timed pauses and delayed callbacks. One freezes the game by
 * dropping the time scale almost to zero for a span of real time, then runs the queued actions.
 * The others wait for a span of real time, a span of scaled time, or until a condition holds, then
 * call back. Each wait keeps its callback in _actionsList while it is pending. While enabled, the
 * component is subscribed to GameManager state changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeController : MonoBehaviour
{
  private const float pausedTimeScale = 0.0001f;
  private const float playingTimeScale = 1;
  public enum Templates { VeryLow = 6, Low = 10, Medium = 13, High = 17, VeryHigh = 20 };
  private Queue<Action> actionQueue = new Queue<Action>();
  private List<Action> _actionsList = new List<Action>();

  private void OnEnable()
  {
    // Removing before adding keeps repeated enables from subscribing twice.
    GameManager.OnStateChanged -= OnStateChange;
    GameManager.OnStateChanged += OnStateChange;
  }

  private void OnDisable()
  {
    GameManager.OnStateChanged -= OnStateChange;
  }

  private void OnStateChange(GameManager.States state)
  {
  }

  private void FreezeGame(float time, float delay = 0, Action action = null)
  {
    if (action != null)
    {
      actionQueue.Enqueue(action);
    }

    StartCoroutine(FreezeGameCoroutine(time, delay));
  }

  private IEnumerator FreezeGameCoroutine(float time, float delay)
  {
    if (delay != 0)
    {
      yield return new WaitForSeconds(delay);
    }

    Time.timeScale = pausedTimeScale;
    float start = Time.realtimeSinceStartup;
    // Uses realtimeSinceStartup because scaled time barely advances at the paused scale. A time of
    // 0.1 holds the freeze for a tenth of a real second.
    while (Time.realtimeSinceStartup < start + time)
    {
      yield return null;
    }

    Time.timeScale = playingTimeScale;

    // The queue is shared, so the first freeze to finish runs every queued action, including those
    // queued by other freezes still waiting.
    while (actionQueue.Count > 0)
    {
      actionQueue.Dequeue().Invoke();
    }
  }

  private IEnumerator WaitForSecondsUnscaledCoroutine(float time, Action callback = null)
  {
    _actionsList.Add(callback);
    float t = Time.realtimeSinceStartup + time;
    while (Time.realtimeSinceStartup < t)
    {
      yield return null;
    }

    if (callback != null)
      callback();

    _actionsList.Remove(callback);
  }

  private IEnumerator WaitForSecondsCoroutine(float time, Action callback = null)
  {
    _actionsList.Add(callback);
    yield return new WaitForSeconds(time);
    if (callback != null)
      callback();

    _actionsList.Remove(callback);
  }

  private IEnumerator WaitUntilConditionCoroutine(Func<bool> condition, Action callback = null)
  {
    _actionsList.Add(callback);

    while (!condition())
    {
      // Leaving the Playing state abandons the wait without running the callback, and the callback
      // stays in _actionsList.
      if (GameManager.State != GameManager.States.Playing)
      {
        yield break;
      }

      yield return null;
    }

    if (callback != null)
      callback();

    _actionsList.Remove(callback);
  }

}
