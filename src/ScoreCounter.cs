/*
 * Counts level time as whole minutes plus seconds rounded up, in static fields that other scripts
 * read and reset. It also keeps the best time per build index in PlayerPrefs.
 */
using System.Globalization;
using UnityEngine;

public class ScoreCounter  : MonoBehaviour  {

    static float startTime;

    public static float elapsedTime =0 ;

    public static float seconds ;
   public  static int minutes ;


    void Start()
    {
        startTime = Time.time;
    }

    void Update()
    {
        elapsedTime = -(startTime - Time.time);

        seconds = Mathf.Ceil(elapsedTime);

        // Ceil reaches 60 once elapsed time passes 59 s; the clock then restarts and a minute is
        // added.
        if (seconds == 60)
        {
            resetTime();
            Debug.Log("......................."+minutes);
            minutes++;
            seconds = 00;
        }
    }

    public static void resetTime()
    {
        startTime = Time.time;
        seconds = 00;
    }

    public static void saveScore()
    {
        string score ;
        // Time is stored as the float minutes.seconds, the seconds padded to two digits. Example: 2
        // minutes 5 seconds parses to 2.05, which ranks before 2:40.
        score =( minutes + " : " + seconds.ToString("00"));


        // A stored 0 counts as no record; otherwise only a smaller, faster time replaces it.
        if (PlayerPrefs.GetFloat("Level "+Application.loadedLevel) == 0)
        {
            // The invariant culture makes "." parse as the decimal point whatever the device
            // locale.
            PlayerPrefs.SetFloat("Level " + Application.loadedLevel, float.Parse(score.Replace(" : ", "."), CultureInfo.InvariantCulture));                       
            PlayerPrefs.Save();
        }
        else if (PlayerPrefs.GetFloat("Level " + Application.loadedLevel) > float.Parse(score.Replace(" : ", "."), CultureInfo.InvariantCulture))
        {
            PlayerPrefs.DeleteKey("Level " + Application.loadedLevel);
            PlayerPrefs.SetFloat("Level " + Application.loadedLevel, float.Parse(score.Replace(" : ", "."), CultureInfo.InvariantCulture));
            
            PlayerPrefs.Save();
        }

    }

}
