/// <summary>
/// Movement and life states a character can be in.
/// </summary>
public enum CharacterState
{
	Normal = 0,
	Jumping = 1,
	Falling = 2,
	Landing = 3,
	Dying = 4,
}
