using CrossingSouls.Player;

namespace CrossingSouls.Weapon
{
  public class CombatType
  {
    private readonly CharacterManager _characterManager;

    public CombatType(CharacterManager characterManager)
    {
      _characterManager = characterManager;
    }

    public void BigJoeBlockingAttack()
    {
      ((BigJoeAudio)_characterManager.CharacterAudio).PlayBlockingExplosionAudioClip();
      _characterManager.CharacterCombat.ResetCombatStatus();
    }
  }
}
