namespace CrossingSouls.Player
{
  public class PlayerManager : Singleton<PlayerManager>
  {
    public CharacterManager ActiveCharacter { get; set; }
  }
}
