using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Com.LuisPedroFonseca.ProCamera2D;
using CrossingSouls.Audio;
using CrossingSouls.Core;
using CrossingSouls.Player;
using CrossingSouls.Realm;
using CrossingSouls.SaveSystem;

Say("load the scene Town");
SceneManager.LoadScene("Town");
new GameObject("Input").AddComponent<InputDeviceController>();
new GameObject("GameManager").AddComponent<GameManager>();
GameObject camera = new GameObject("Camera");
camera.AddComponent<ProCamera2DShake>();
camera.AddComponent<CSCamera>();
new GameObject("Time").AddComponent<TimeController>();
PlayerManager players = new GameObject("Players").AddComponent<PlayerManager>();
new GameObject("Steam").AddComponent<SteamManager>();

GameObject joe = new GameObject("Big Joe") { tag = "Player", layer = LayerMask.NameToLayer("InteractiveArea") };
CharacterManager character = joe.AddComponent<CharacterManager>();
CSCharacterController controller = joe.AddComponent<CSCharacterController>();
joe.AddComponent<RealmPlayer>();
joe.AddComponent<CSRigidbody>();
CharacterHealth health = joe.AddComponent<CharacterHealth>();
JsonUtility.FromJsonOverwrite("{\"maxHealth\": 100, \"maxEnergy\": 100}", health);
joe.AddComponent<CharacterDamage>().recoveryTime = 1;
BigJoeAudio joeAudio = joe.AddComponent<BigJoeAudio>();
joeAudio.combatAudioSource = joe.AddComponent<AudioSource>();
joeAudio.characterAudioContainer = new BigJoeAudioContainer { blockingLoading = Clip("block loading"), blockingExplosion = Clip("block explosion") };
BigJoeAnimation animation = joe.AddComponent<BigJoeAnimation>();
animation.animator = joe.AddComponent<Animator>();
BigJoeCombat combat = joe.AddComponent<BigJoeCombat>();
JsonUtility.FromJsonOverwrite("{\"blockChargeEnergyCost\": 5, \"blockWaitingTime\": 0.5}", combat);
Collider2D joeCollider = joe.AddComponent<Collider2D>();
players.ActiveCharacter = character;

GameObject area = CreateThunderArea();
SnapshotTransition zone = new GameObject("Cave mouth").AddComponent<SnapshotTransition>();
zone.transitionin = new AudioMixerSnapshot { name = "Cave" };
zone.transitionout = new AudioMixerSnapshot { name = "Outside" };
SceneAudio sceneAudio = new GameObject("Scene audio").AddComponent<SceneAudio>();
sceneAudio.music = Clip("town theme");
sceneAudio.ambience = Clip("town wind");
sceneAudio.snapshotBackground = new AudioMixerSnapshot { name = "Town background" };
sceneAudio.snapshotSFX = new AudioMixerSnapshot { name = "Town SFX" };
PlayerLoop.Step(0.1f);

Say("Big Joe walks into the thunder area");
area.SendMessage("OnTriggerEnter2D", joeCollider);
Say("Big Joe walks into the thunder area again");
area.SendMessage("OnTriggerEnter2D", joeCollider);

Say("Big Joe walks into the cave and out again");
zone.gameObject.SendMessage("OnTriggerEnter2D", joeCollider);
zone.gameObject.SendMessage("OnTriggerExit2D", joeCollider);

Say("Big Joe holds Special Move");
Input.SetButton("Special Move", true);
animation.animator.Play("Block.Walking");
PlayerLoop.Step(0.1f);
Console.WriteLine($"  combat {combat.State}, Blocking {animation.animator.GetBool("Blocking")}");
Say("the block charges in Block.Idle for one second");
animation.animator.Play("Block.Idle");
joe.SendMessage("BlockingCharge");
joe.SendMessage("PlayBlockingLoadingAudioClip");
Frames(10);
Console.WriteLine($"  energy {health.CurrentEnergy:0.0}, Blocking Charge {animation.animator.GetBool("Blocking Charge")}");
Say("Block.Idle has looped once and Big Joe lets go");
animation.animator.Play("Block.Idle", 0, 1f);
Input.SetButton("Special Move", false);
PlayerLoop.Step(0.1f);
Console.WriteLine($"  combat {combat.State}, Blocking {animation.animator.GetBool("Blocking")}");

Say("Big Joe pushes a crate for two seconds");
controller.State = CSCharacterController.States.Special;
animation.StartPushing();
animation.Push(false, 2f);
PlayerLoop.Step(0.1f);
Console.WriteLine($"  Pushing {animation.animator.GetBool("Pushing")}, Idle {animation.animator.GetBool("Idle")}, Grounded {animation.animator.GetBool("Grounded")}");
Frames(20);
animation.FinishPushing();
controller.State = CSCharacterController.States.Normal;
PlayerLoop.Step(0.1f);
Console.WriteLine($"  Pushing {animation.animator.GetBool("Pushing")}, Idle {animation.animator.GetBool("Idle")}");

Say("the scene's audio is saved to the scene audio data");
SceneAudiosData audiosData = new SceneAudiosData();
audiosData.SaveSceneAudiosData("Town");
SceneAudioInfo town = audiosData.GetSceneAudioInfo("Town");
Console.WriteLine($"  Town: {town.Music.name}, {town.Ambience.name}, {town.SnapshotBackground.name}, {town.SnapshotSFX.name}; Forest found: {audiosData.GetSceneAudioInfo("Forest") != null}");

Say("Steam starts with the tombs and the report's clues found");
foreach (string key in new[] { "Tomb 1", "Tomb 2", "Tomb 3", "Tomb 4", "Tomb 5", "Tomb 6", "Telescope", "WeirdPicture", "ZoomEmploye" })
{
  PlayerPrefs.SetInt(key, 1);
}
SteamController steam = new SteamController();
Say("unlock the VHS and one more welcome clue");
steam.UnlockAchivement(AchivementEnum.ACHI_INV_VHS);
steam.UnlockAchivement(AchivementEnum.ACHI_EXPL_7);
Say("restore the tombs stat to 2 and store it");
steam.RestoreStat(AchivementEnum.ACHI_EXPL_4, 2);
steam.StoreStats();
Say("reset the achievements");
steam.ResetAchivements();

Say("the game saves, the scene loads again and the save is loaded");
var save = SerializedManager.Save();
SceneManager.LoadScene("Town");
area = CreateThunderArea();
PlayerLoop.Step(0.1f);
SerializedManager.Load(save);
Say("Big Joe walks into the thunder area once more");
area.SendMessage("OnTriggerEnter2D", joeCollider);
Say("done");

static void Say(string line) => Console.WriteLine("> " + line);

static AudioClip Clip(string name) => new AudioClip { name = name };

static void Frames(int count)
{
  for (int frame = 0; frame < count; frame++)
  {
    PlayerLoop.Step(0.1f);
  }
}

static GameObject CreateThunderArea()
{
  GameObject area = new GameObject("Thunder area");
  area.AddComponent<AudioSource>();
  area.AddComponent<Animator>();
  SfxArea sfx = area.AddComponent<SfxArea>();
  sfx.Sfx = Clip("thunder");
  sfx.shakePreset = new ShakePreset { name = "thunder shake" };
  sfx.vibration = new VibrationPreset { intensity = 0.8f, duration = 0.5f };
  sfx.RandomPitch = new Vector2(0.9f, 1.1f);
  JsonUtility.FromJsonOverwrite("{\"_uniqueID\": \"town thunder\"}", sfx);
  return area;
}
