/*
 * Checks, by reflection, that a TimeController is among GameManager's state-change subscribers
 * while enabled and is gone once disabled.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TimeControllerTests
{
  private static Delegate[] Subscribers()
  {
    // The field is private and static, and it is null when there are no subscribers, so the
    // fallback is an empty array.
    Delegate handlers = (Delegate)typeof(GameManager).GetField("OnStateChanged", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
    return handlers?.GetInvocationList() ?? new Delegate[0];
  }

  [Fact]
  public void FollowsGameStateChangesOnlyWhileEnabled()
  {
    SceneManager.LoadScene("Test");
    TimeController time = new GameObject("Time").AddComponent<TimeController>();
    PlayerLoop.Step(0.1f);
    Assert.Contains(Subscribers(), handler => handler.Target == time);
    time.enabled = false;
    Assert.DoesNotContain(Subscribers(), handler => handler.Target == time);
  }
}
