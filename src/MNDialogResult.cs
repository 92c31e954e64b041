/// <summary>
/// Results a dialog can report, covering both yes/no and rate prompts.
/// </summary>
public enum MNDialogResult
{
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5,
}
