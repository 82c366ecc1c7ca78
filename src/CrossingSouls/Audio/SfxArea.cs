/*
 * Plays a sound effect when the player's interactive area enters its trigger, and can also shake
 * the camera and vibrate the controller. When playOnAwake is set, it starts the sound on Start
 * instead. In Awake it registers itself with SerializedManager under its unique ID, so its played
 * flag and oneTimeSFX value are written to save data and read back. Because of that, a sound
 * already triggered before saving stays silent on entry after loading.
 */
using UnityEngine;
using CrossingSouls.SaveSystem;
using Com.LuisPedroFonseca.ProCamera2D;
using VoxelBusters.RuntimeSerialization;

namespace CrossingSouls.Audio
{
  [RuntimeSerializable(false, false)]
  public class SfxArea : SfxObject, IRuntimeSerializable
  {
    [Header("Audio")]
    public bool oneTimeSFX = default;
    public bool loop = default;
    public bool playOnAwake = default;
    public AudioClip Sfx = default;

    [Header("Shake")]
    public ShakePreset shakePreset = default;
    public VibrationPreset vibration = default;

    private Collider2D _collider2D = default;

    private bool _playerInArea = default;
    private bool _sfxPlayed = default;
    [SerializeField] [UniqueIdentifier] private string _uniqueID = default;

    protected override void Awake()
    {
      base.Awake();
      SerializedManager.Add(UniqueID, this);
    }

    private void Start()
    {
      _sfxSound.clip = Sfx;
      _sfxSound.loop = loop;

      if (playOnAwake)
      {
        Play(Sfx);
      }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
      if (enabled)
      {
        // The latest collider to enter is always remembered, even when it is not the player, and
        // IsPlayerInArea tests that collider.
        if (_collider2D != other)
        {
          _collider2D = other;
        }

        // Fires at most once per object. _playerInArea and _sfxPlayed are set here and not cleared
        // by leaving the area; only loading saved data can change _sfxPlayed. Nothing plays while
        // the source is already sounding.
        if (IsPlayerInArea() && !_sfxPlayed && !_playerInArea && !_sfxSound.isPlaying)
        {
          _sfxSound.loop = loop;
          Play(Sfx);
          _playerInArea = true;
          _sfxPlayed = true;

          if (shakePreset != null)
          {
            GameManager.CSCamera.Shake(shakePreset);
          }

          // Only a positive intensity vibrates, so a preset at zero skips vibration entirely.
          if (vibration.intensity > 0f)
          {
            GameManager.InputDeviceController.Vibrate(vibration);
          }
        }
      }
    }

    private bool IsPlayerInArea()
    {
      return Utils.CompareTagAndLayer(_collider2D, "Player", "InteractiveArea");
    }

    public void WriteSerializationData(RuntimeSerializationInfo info)
    {
      info.AddValue("sfxPlayed", _sfxPlayed);
      info.AddValue("oneTimeSFX", oneTimeSFX);
    }

    public object ReadSerializationData(RuntimeSerializationInfo info)
    {
      _sfxPlayed = info.GetValue<bool>("sfxPlayed");
      oneTimeSFX = info.GetValue<bool>("oneTimeSFX");
      return this;
    }

    public string UniqueID => _uniqueID;
  }
}
