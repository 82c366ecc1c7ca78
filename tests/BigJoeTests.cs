/*
 * Builds one Big Joe character from its player, body, health, damage, audio, animation and combat
 * components, makes it the active character and runs one loop step. Each test then drives buttons,
 * axes, animator states or direct calls, steps the loop in 0.1-second frames, and checks the
 * combat state, animator parameters, energy and the audio lines printed to the console. Console
 * output goes into a writer, so tests can search it for lines such as "[audio] one shot loading on
 * Big Joe".
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using CrossingSouls.Player;
using CrossingSouls.Realm;
using Xunit;

public class BigJoeTests
{
  private readonly StringWriter _output = new StringWriter();
  private readonly CharacterManager _character;
  private readonly CSCharacterController _controller;
  private readonly CSRigidbody _body;
  private readonly CharacterHealth _health;
  private readonly CharacterDamage _damage;
  private readonly AudioSource _source;
  private readonly BigJoeAnimation _animation;
  private readonly Animator _animator;
  private readonly BigJoeCombat _combat;

  public BigJoeTests()
  {
    Console.SetOut(_output);
    // Loading the scene again gives each test fresh static state. The Playing state matters
    // because condition 3 below shows that Paused refuses the block.
    SceneManager.LoadScene("Test");
    GameManager.ChangeState(GameManager.States.Playing);
    // Input is static, so a button or axis left set by an earlier test is cleared here.
    Input.SetButton("Special Move", false);
    Input.SetAxis("Horizontal", 0);
    new GameObject("Input").AddComponent<InputDeviceController>();
    new GameObject("GameManager").AddComponent<GameManager>();
    GameObject joe = new GameObject("Big Joe");
    _character = joe.AddComponent<CharacterManager>();
    _controller = joe.AddComponent<CSCharacterController>();
    joe.AddComponent<RealmPlayer>();
    _body = joe.AddComponent<CSRigidbody>();
    _health = joe.AddComponent<CharacterHealth>();
    // Both maxima are set to 100. The energy steps in the tests are counted from that value, so
    // condition 2 takes energy from 100 to -1.
    JsonUtility.FromJsonOverwrite("{\"maxHealth\": 100, \"maxEnergy\": 100}", _health);
    _damage = joe.AddComponent<CharacterDamage>();
    // A one-second recovery outlasts the single 0.1-second step in Block, so the hit in condition
    // 6 still applies when the block is tried.
    _damage.recoveryTime = 1;
    BigJoeAudio audio = joe.AddComponent<BigJoeAudio>();
    _source = audio.combatAudioSource = joe.AddComponent<AudioSource>();
    // These clip names are what the audio log lines show, for example "one shot explosion".
    audio.characterAudioContainer = new BigJoeAudioContainer { blockingLoading = new AudioClip { name = "loading" }, blockingExplosion = new AudioClip { name = "explosion" } };
    _animation = joe.AddComponent<BigJoeAnimation>();
    _animator = _animation.animator = joe.AddComponent<Animator>();
    _combat = joe.AddComponent<BigJoeCombat>();
    // This sets the energy cost of the block charge, whose drain the first test checks after one
    // blocking step.
    JsonUtility.FromJsonOverwrite("{\"blockChargeEnergyCost\": 5}", _combat);
    // Registering the character as active is the first requirement for blocking; condition 0
    // clears it.
    new GameObject("Players").AddComponent<PlayerManager>().ActiveCharacter = _character;
    // This first step lets the components start before any test acts.
    PlayerLoop.Step(0.1f);
  }

  /// <summary>
  /// Holding Special Move while the animator is in Block.Idle, for one 0.1-second step, is what
  /// puts combat into Blocking in every test.
  /// </summary>
  private void Block()
  {
    Input.SetButton("Special Move", true);
    _animator.Play("Block.Idle");
    PlayerLoop.Step(0.1f);
  }

  [Fact]
  public void HoldingSpecialMoveBlocksDrainsEnergyAndFiresAfterAFullLoop()
  {
    // Energy goes from 100 to 0, and a block is still allowed at zero, while condition 2 at -1 is
    // refused. One blocking step leaves -1, checked to three decimals.
    _health.UpdateEnergy(-100);
    Block();
    Assert.Equal(CharacterCombat.States.Blocking, _combat.State);
    Assert.True(_animator.GetBool("Blocking"));
    Assert.Equal(-1, _health.CurrentEnergy, 3);

    // A normalized time of 1 marks one full loop of Block.Idle. Releasing the button on the same
    // step fires the explosion and returns combat to Idle.
    _animator.Play("Block.Idle", 0, 1f);
    Input.SetButton("Special Move", false);
    PlayerLoop.Step(0.1f);
    Assert.Contains("[audio] one shot explosion", _output.ToString());
    Assert.Equal(CharacterCombat.States.Idle, _combat.State);
    Assert.False(_animator.GetBool("Blocking"));
  }

  [Theory]
  [InlineData(0)]
  [InlineData(1)]
  [InlineData(2)]
  [InlineData(3)]
  [InlineData(4)]
  [InlineData(5)]
  [InlineData(6)]
  public void EachConditionRefusesTheBlock(int condition)
  {
    // Each action breaks one condition for blocking. xUnit makes a new instance for each case, so
    // only that one condition differs from a valid block.
    Action[] refusals =
    {
      () => PlayerManager.Instance.ActiveCharacter = null,
      () => _character.canSpecialMove = false,
      () => _health.UpdateEnergy(-101),
      () => GameManager.ChangeState(GameManager.States.Paused),
      () => _controller.State = CSCharacterController.States.Resting,
      () => _health.UpdateHealth(-100),
      () => _damage.Damage(1),
    };
    refusals[condition]();
    Block();
    Assert.Equal(CharacterCombat.States.Idle, _combat.State);
  }

  [Fact]
  public void EarlyReleaseCancelsTheBlockStopsItsSoundAndClearsTheInput()
  {
    Block();
    // The loading sound is started first, so the early release can be seen to stop it.
    _character.gameObject.SendMessage("PlayBlockingLoadingAudioClip");
    Input.SetButton("Special Move", false);
    PlayerLoop.Step(0.1f);
    Assert.Equal(CharacterCombat.States.Idle, _combat.State);
    Assert.False(_source.isPlaying);
    // The release is consumed, so a later read does not see it again.
    Assert.False(GameManager.InputDeviceController.PlayerInputProfile.SpecialMove.WasReleased);
    Assert.DoesNotContain("explosion", _output.ToString());
  }

  [Fact]
  public void BlockEndsWhenBlockWalkingPlaysThroughOrTheAnimatorLeavesTheBlock()
  {
    Block();
    // Halfway through Block.Walking the block holds; at normalized time 1 it ends.
    _animator.Play("Block.Walking", 0, 0.5f);
    PlayerLoop.Step(0.1f);
    Assert.Equal(CharacterCombat.States.Blocking, _combat.State);
    _animator.Play("Block.Walking", 0, 1f);
    PlayerLoop.Step(0.1f);
    Assert.Equal(CharacterCombat.States.Idle, _combat.State);

    Block();
    // Moving the animator to a state outside the Block layer ends the block without a release.
    _animator.Play("Idle");
    PlayerLoop.Step(0.1f);
    Assert.Equal(CharacterCombat.States.Idle, _combat.State);
  }

  [Fact]
  public void DamageKeepsABlockAndResetsAnyOtherState()
  {
    Block();
    _damage.Damage(10);
    Assert.Equal(CharacterCombat.States.Blocking, _combat.State);
    // Aiming is set directly, to show that damage resets any state other than Blocking.
    _combat.ChangeState(CharacterCombat.States.Aiming);
    _damage.Damage(10);
    Assert.Equal(CharacterCombat.States.Idle, _combat.State);
  }

  [Fact]
  public void AnimationFollowsGroundMovementVelocityAndPush()
  {
    Input.SetAxis("Horizontal", -1);
    // The vertical velocity of 2 is copied to the animator float, and the axis of -1 to
    // Horizontal.
    _body.VerticalVelocity = 2;
    PlayerLoop.Step(0.1f);
    Assert.True(_animator.GetBool("Grounded"));
    Assert.False(_animator.GetBool("Idle"));
    Assert.Equal(2, _animator.GetFloat("VerticalVelocity"));
    Assert.Equal(-1, _animator.GetFloat("Horizontal"));
    _controller.State = CSCharacterController.States.Jumping;
    PlayerLoop.Step(0.1f);
    Assert.False(_animator.GetBool("Grounded"));

    _controller.State = CSCharacterController.States.Special;
    // A backwards push with argument 1f. After eleven 0.1-second steps, 1.1 s in all, Idle is back
    // and Pushing Backwards is cleared, but Pushing stays set until FinishPushing.
    _animation.StartPushing();
    _animation.Push(true, 1f);
    PlayerLoop.Step(0.1f);
    Assert.True(_animator.GetBool("Pushing"));
    Assert.True(_animator.GetBool("Pushing Backwards"));
    Assert.False(_animator.GetBool("Idle"));
    for (int frame = 0; frame < 10; frame++)
    {
      PlayerLoop.Step(0.1f);
    }

    Assert.True(_animator.GetBool("Idle"));
    Assert.False(_animator.GetBool("Pushing Backwards"));
    _animation.FinishPushing();
    Assert.False(_animator.GetBool("Pushing"));
  }

  [Fact]
  public void ViewDirectionIsFrozenWhileSpecialOrBlocking()
  {
    Input.SetAxis("Horizontal", 1);
    // In the Special state, Horizontal stays 0 even with the axis at 1. Blocking does the same
    // below.
    _controller.State = CSCharacterController.States.Special;
    PlayerLoop.Step(0.1f);
    Assert.Equal(0, _animator.GetFloat("Horizontal"));
    _controller.State = CSCharacterController.States.Normal;
    Block();
    PlayerLoop.Step(0.1f);
    Assert.Equal(0, _animator.GetFloat("Horizontal"));
  }

  [Fact]
  public void ReenablingClearsThePushAndBlockFlags()
  {
    _animation.StartPushing();
    _animation.StartBlocking();
    _animation.BlockingCharge();
    // Disabling and enabling again clears all three flags that were set just before.
    _animation.enabled = false;
    _animation.enabled = true;
    Assert.False(_animator.GetBool("Pushing"));
    Assert.False(_animator.GetBool("Blocking"));
    Assert.False(_animator.GetBool("Blocking Charge"));
  }

  [Fact]
  public void BlockingSoundsPlayOnTheCombatSource()
  {
    _character.gameObject.SendMessage("PlayBlockingLoadingAudioClip");
    _character.gameObject.SendMessage("PlayBlockingExplosionAudioClip");
    Assert.True(_source.isPlaying);
    Assert.Contains("[audio] one shot loading on Big Joe", _output.ToString());
    Assert.Contains("[audio] one shot explosion on Big Joe", _output.ToString());
  }
}
