using UnityEngine;

/// <summary>
/// Completion panel of a level. CompletionTime shows the finish time, unlocks the next level and
/// keeps the best star count, under the keys LevelSelection reads.
/// </summary>
public class LevelCompleteManager : MonoBehaviour {

	public UILabel TimeLabel;

	public void CompletionTime()
	{
		TimeLabel.text = LoadNextLevel.recentScore;
		// Level n is counted from 1; scene 2 holds level 1.
		int level = Application.loadedLevel - 1;
		PlayerPrefs.SetInt ("Level" + (level + 1), 1);
		// ScoreCounter's own fields are zeroed by now, so the minutes come from recentScore.
		int minutes = int.Parse (LoadNextLevel.recentScore.Split ('.') [0]);
		int stars = minutes == 0 ? 3 : minutes == 1 ? 2 : 1;
		if (stars > PlayerPrefs.GetInt ("StarLevel" + level))
			PlayerPrefs.SetInt ("StarLevel" + level, stars);
	}
}
