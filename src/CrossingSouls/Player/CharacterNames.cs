namespace CrossingSouls.Player
{
  public enum CharacterNames { BigJoe }
}
