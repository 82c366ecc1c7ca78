using System;
using UnityEngine;

public class GameManager : MonoBehaviour
{
  public enum States { Playing, Paused }

  public static event Action<States> OnStateChanged;

  public static States State { get; private set; }
  public static CSCamera CSCamera { get; private set; }
  public static InputDeviceController InputDeviceController { get; private set; }

  private void Awake()
  {
    CSCamera = FindObjectOfType<CSCamera>();
    InputDeviceController = FindObjectOfType<InputDeviceController>();
  }

  public static void ChangeState(States state)
  {
    State = state;
    OnStateChanged?.Invoke(state);
  }
}
