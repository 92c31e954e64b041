/*
 * Ends the level on any collision with this object. It saves the best time, formats the finish
 * time into recentScore and resets the shared timer. It then turns off the controls and damage
 * handling, pauses the game and, past build index 4, shows an interstitial ad.
 */
using UnityEngine;

public class LoadNextLevel : MonoBehaviour {
    public ScoreCounter score;
    public static bool isLevelFinished=false;
    public static float currentScore;
    public GameObject vehicle;
    public static string recentScore;

    void OnCollisionEnter(Collision collision)
    {
        if (PlayerPrefs.GetInt("SOUND") == 1)
            GetComponent<AudioSource>().Play();


        if (vehicle && PlayerPrefs.GetInt("SOUND") == 1)
        {
            vehicle.GetComponent<AudioSource>().Stop();
        }

        ScoreCounter.saveScore();

        // Builds "mm.ss" with both parts padded to two digits: 0 min 7 s gives "00.07", 3 min 20 s
        // gives "03.20", and 12 min 45 s gives "12.45".
        if (ScoreCounter.seconds < 10 && ScoreCounter.minutes == 0)
        {
            recentScore = "0" + ScoreCounter.minutes + ".0" + ScoreCounter.seconds;
        }
        else if (ScoreCounter.seconds % 10 == 0 && ScoreCounter.minutes < 10)
        {
            recentScore = "0" + ScoreCounter.minutes + "." + ScoreCounter.seconds.ToString("00") + "";
        }
        else if (ScoreCounter.seconds % 10 == 0)
        {
            recentScore = "" + ScoreCounter.minutes + "." + ScoreCounter.seconds.ToString("00");
        }
        else if (ScoreCounter.minutes < 10 && ScoreCounter.seconds < 10)
        {
            recentScore = "0" + ScoreCounter.minutes + ".0" + ScoreCounter.seconds;
        }
        else if (ScoreCounter.minutes < 10)
        {
            recentScore = "0" + ScoreCounter.minutes + "." + ScoreCounter.seconds;
        }
        else
        {

            recentScore = "" + ScoreCounter.minutes + "." + ScoreCounter.seconds.ToString("00");
        }

        ScoreCounter.minutes = 0;
        ScoreCounter.seconds = 0;
        GameObject.Find("Controls").SetActive(false);
        GameObject.Find("Player").GetComponent<HealthScript>().enabled = false;
        // A time scale of 0 freezes physics and scaled time until it is set back.
        Time.timeScale = 0;
        isLevelFinished = true;
        ScoreCounter.resetTime();

        if (Application.loadedLevel > 4)
            GameObject.Find("ADS").GetComponent<AdManager>().ShowInterstitial();
    }
}
