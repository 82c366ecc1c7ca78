/*
 * Sets up the input, a game manager, a camera with shake and a Player collider, then checks the
 * scene-audio records, sound-effect areas and mixer snapshot zones. Areas are triggered by sending
 * OnTriggerEnter2D directly. Their effects are read from console lines tagged [audio], [camera],
 * [pad] and [mixer], and from the "sfxPlayed" flag saved under each area's unique ID.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Com.LuisPedroFonseca.ProCamera2D;
using CrossingSouls.Audio;
using CrossingSouls.SaveSystem;
using Xunit;

public class SoundTests
{
  private readonly StringWriter _output = new StringWriter();
  private readonly Collider2D _player;

  public SoundTests()
  {
    Console.SetOut(_output);
    SceneManager.LoadScene("Test");
    new GameObject("Input").AddComponent<InputDeviceController>();
    new GameObject("GameManager").AddComponent<GameManager>();
    GameObject camera = new GameObject("Camera");
    camera.AddComponent<ProCamera2DShake>();
    camera.AddComponent<CSCamera>();
    // The player carries both the Player tag and the InteractiveArea layer; the rules test shows
    // that a collider with only one of them is ignored.
    _player = new GameObject("Player") { tag = "Player", layer = LayerMask.NameToLayer("InteractiveArea") }.AddComponent<Collider2D>();
  }

  /// <summary>
  /// The unique ID is written into the serialized field through JSON, and Played and
  /// SerializedManager key the save data by that ID.
  /// </summary>
  private static SfxArea CreateArea(string uniqueID)
  {
    GameObject area = new GameObject("Area");
    area.AddComponent<AudioSource>();
    area.AddComponent<Animator>();
    SfxArea sfx = area.AddComponent<SfxArea>();
    sfx.Sfx = new AudioClip { name = "thunder" };
    sfx.shakePreset = new ShakePreset { name = "quake" };
    sfx.vibration = new VibrationPreset { intensity = 0.5f, duration = 1 };
    JsonUtility.FromJsonOverwrite("{\"_uniqueID\": \"" + uniqueID + "\"}", sfx);
    return sfx;
  }

  /// <summary>
  /// Sending the message calls the trigger handler by name, without a physics step.
  /// </summary>
  private void Enter(Component area, Collider2D other)
  {
    area.gameObject.SendMessage("OnTriggerEnter2D", other);
  }

  private static bool Played(SfxArea area) => SerializedManager.Save()[area.UniqueID].GetValue<bool>("sfxPlayed");

  [Fact]
  public void SceneAudioIsSavedUpdatedInPlaceAndFound()
  {
    SceneAudio sceneAudio = new GameObject("Audio").AddComponent<SceneAudio>();
    sceneAudio.music = new AudioClip { name = "theme" };
    // With no mixer snapshots, Awake logs two errors, and the music is still saved afterwards.
    PlayerLoop.Step(0.1f);
    Assert.Contains("Error: SceneAudio.Awake: Snapshot of Background Mixer is empty", _output.ToString());
    Assert.Contains("Error: SceneAudio.Awake: Snapshot of SFX Mixer is empty", _output.ToString());

    SceneAudiosData data = new SceneAudiosData();
    data.SaveSceneAudiosData("Town");
    SceneAudioInfo town = data.GetSceneAudioInfo("Town");
    Assert.Equal("theme", town.Music.name);
    sceneAudio.music = new AudioClip { name = "night theme" };
    data.SaveSceneAudiosData("Town");
    // Saving the same scene name again updates the stored record in place instead of adding a
    // second one.
    Assert.Same(town, data.GetSceneAudioInfo("Town"));
    Assert.Equal("night theme", town.Music.name);
    Assert.Null(data.GetSceneAudioInfo("Forest"));

    // The "Empty" scene has no SceneAudio, so saving it stores nothing.
    SceneManager.LoadScene("Empty");
    data.SaveSceneAudiosData("Empty");
    Assert.Null(data.GetSceneAudioInfo("Empty"));
  }

  [Fact]
  public void PlayerEnteringAnAreaPlaysItOnceAndASavedPlayStaysSilent()
  {
    SfxArea area = CreateArea("area");
    PlayerLoop.Step(0.1f);
    AudioSource source = area.GetComponent<AudioSource>();
    Enter(area, _player);
    Assert.True(source.isPlaying);
    Assert.Contains("[audio] play thunder", _output.ToString());
    Assert.Contains("[camera] shake quake", _output.ToString());
    Assert.Contains("[pad] rumble 0.50", _output.ToString());
    // The source is stopped, so a second play would show; the area plays only once.
    source.Stop();
    Enter(area, _player);
    Assert.False(source.isPlaying);

    var save = SerializedManager.Save();
    SceneManager.LoadScene("Test");
    area = CreateArea("area");
    PlayerLoop.Step(0.1f);
    // The save is loaded after the step that creates the new area under the same ID, so its played
    // flag is restored and the entry stays silent.
    SerializedManager.Load(save);
    Enter(area, _player);
    Assert.False(area.GetComponent<AudioSource>().isPlaying);
  }

  [Fact]
  public void AreaIgnoresOtherCollidersAndStaysQuietWhileDisabledOrPlaying()
  {
    SfxArea area = CreateArea("rules");
    Collider2D crate = new GameObject("Crate") { layer = LayerMask.NameToLayer("InteractiveArea") }.AddComponent<Collider2D>();
    Collider2D body = new GameObject("Body") { tag = "Player" }.AddComponent<Collider2D>();
    PlayerLoop.Step(0.1f);
    // The crate has only the layer and the body only the tag. Next, the area is entered while
    // disabled and then while its source is already playing. None of these four sets the flag.
    Enter(area, crate);
    Enter(area, body);
    area.enabled = false;
    Enter(area, _player);
    area.enabled = true;
    area.GetComponent<AudioSource>().Play();
    Enter(area, _player);
    Assert.False(Played(area));
  }

  [Fact]
  public void AreaWithoutShakePresetOrIntensityPlaysWithoutShakeOrRumble()
  {
    SfxArea area = CreateArea("quiet");
    area.shakePreset = null;
    // A default vibration has zero intensity, so no rumble is sent.
    area.vibration = default;
    PlayerLoop.Step(0.1f);
    Enter(area, _player);
    Assert.True(Played(area));
    Assert.DoesNotContain("[camera]", _output.ToString());
    Assert.DoesNotContain("[pad]", _output.ToString());
  }

  [Fact]
  public void PlayRollsPitchAndVolumeInTheirRangesAndSkipsANullClip()
  {
    SfxArea area = CreateArea("awake");
    // With playOnAwake, the area plays during the first step, with pitch and volume drawn from the
    // given ranges. The empty area has no clip and stays silent.
    area.playOnAwake = true;
    area.RandomPitch = new Vector2(0.5f, 0.6f);
    area.RandomVolumen = new Vector2(0.2f, 0.3f);
    SfxArea empty = CreateArea("empty");
    empty.playOnAwake = true;
    empty.Sfx = null;
    PlayerLoop.Step(0.1f);
    AudioSource source = area.GetComponent<AudioSource>();
    Assert.True(source.isPlaying);
    Assert.InRange(source.pitch, 0.5f, 0.6f);
    Assert.InRange(source.volume, 0.2f, 0.3f);
    Assert.False(empty.GetComponent<AudioSource>().isPlaying);
  }

  [Fact]
  public void SnapshotZoneSwitchesInAndOut()
  {
    SnapshotTransition zone = new GameObject("Zone").AddComponent<SnapshotTransition>();
    zone.transitionin = new AudioMixerSnapshot { name = "Cave" };
    zone.transitionout = new AudioMixerSnapshot { name = "Outside" };
    PlayerLoop.Step(0.1f);
    zone.gameObject.SendMessage("OnTriggerEnter2D", _player);
    // EndsWith checks that this snapshot was the last line printed.
    Assert.EndsWith("[mixer] snapshot Cave" + Environment.NewLine, _output.ToString());
    zone.gameObject.SendMessage("OnTriggerExit2D", _player);
    Assert.EndsWith("[mixer] snapshot Outside" + Environment.NewLine, _output.ToString());
  }
}
