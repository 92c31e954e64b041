/*
 * Tracks the player's remaining lives and reacts to collisions. A "Damage" hit costs one life, at
 * most once per 0.5 s, and zeroes the shared minute and second counters when lives reach zero. A
 * "Snow" hit freezes the body and asks InGame to show the quick-repair prompt. Update then waits
 * for the static QuickRepairCar flag to unfreeze the car and, on some levels, put it back at a
 * fixed pose.
 */
using UnityEngine;
using System.Collections;

public class HealthScript : MonoBehaviour
{

    /// <summary>
    /// Static so other scripts can read it; Start overwrites the initial value with the saved
    /// "Player_hearts" value.
    /// </summary>
    public static int Lifes =20;
    
    private bool NextCollision; 
    

    void Awake()
    {
    }
	void Start ()
	{
        NextCollision = false;

        Lifes = PlayerPrefs.GetInt("Player_hearts");
    }

    void OnCollisionEnter(Collision collision)
    {
        // NextCollision blocks further damage until ClearNextCollision clears it, so one crash
        // with several contacts costs only one life.
        if (collision.gameObject.tag == "Damage" && NextCollision == false)
        {
            NextCollision = true;
        
            Lifes--;
            InGame.RunOnce = true;

            if (PlayerPrefs.GetInt("SOUND") == 1)
                GetComponent<AudioSource>().Play();

            // Only the minute and second fields are zeroed; ScoreCounter's start time is left as
            // it was.
            if (Lifes == 0)
            {
                ScoreCounter.minutes = 0;
                ScoreCounter.seconds = 0;
            }

            StartCoroutine(ClearNextCollision());
        }
        else if (collision.gameObject.tag == "Snow")
        {
            transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

            // The UI object is looked up by its exact scene name, so that name must match for the
            // call to succeed.
            GameObject.Find("UI Root (2D)").GetComponent<InGame>().ShowQuickRepair();


        }
    }

    IEnumerator ClearNextCollision()
    {        
        yield return new WaitForSeconds(0.5f);
        NextCollision = false;
        StopCoroutine("ClearNextCollision");
        
    }

    IEnumerator ReloadLevel()
    {
        yield return new WaitForSeconds(0.4f);
        Application.LoadLevel(Application.loadedLevel);
        StopCoroutine("ReloadLevel");
        
        Lifes = 3;

       
    }

    void Update()
    {
        // The flag is consumed at once, so the reposition happens a single time per repair.
        if (QuickRepairCar)
        {
           QuickRepairCar = false;
            transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

         

            // Build indices 25 to 29 each have a fixed recovery pose; on other levels the car is
            // only unfrozen where it stopped.
            if (Application.loadedLevel - 1 == 24)
            {
                Debug.Log("level 24....................................................");
                transform.localRotation = Quaternion.identity;
                transform.localPosition = new Vector3(-0.9931985f, 4.780123f, 39.38135f);
            }
            else if (Application.loadedLevel - 1 == 25)
            {
                transform.localRotation = Quaternion.Euler(359.982f, 267.5571f, 0.3284082f);
                transform.localPosition = new Vector3(20.7756f, 0.06448126f, 22.42617f);
            }
            else if (Application.loadedLevel - 1 == 26)
            {
                transform.localRotation = Quaternion.Euler(357.0478f, 12.37093f, 8.601851f);
                transform.localPosition = new Vector3(-9.72998f, -1.945545f, 29.20467f);
            }
            else if (Application.loadedLevel - 1 == 27)
            {

                transform.localRotation = Quaternion.Euler(-0.005656362f, 2.197012f, 0.1907696f);
                transform.localPosition = new Vector3(-5.763172f, 0.1818056f, 29.90827f);
            }
            else if (Application.loadedLevel - 1 == 28)
            {
                transform.localRotation = Quaternion.Euler(352.4159f, 240.3709f, 348.6685f);
                transform.localPosition = new Vector3(-30.91046f, 3.255483f, 25.88283f);
            }
            
        }
    }

    public static bool QuickRepairCar;
}
