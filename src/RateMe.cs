/*
 * Star rating panel. Hovering a star, where each button is named by its number, lights that many
 * stars, reveals the rate button and picks its sprite. OnRate then opens a prefilled feedback
 * email for 2 stars or fewer, or the store page for 3 or more.
 */
using UnityEngine;

public class RateMe : MonoBehaviour
{
    public UISprite BTSprite;
    public UISprite[] StarSprites;
    public GameObject RateButton;
    int Starval;
    [HideInInspector]
    string email = "feedback@studio.example";
    public string subject = "Car Parking Simulator Zombie Apocalypse 3D Feedback";
    public string body = "Please share your feedback so that we can greatly improve the game in the future.";
    void Start()
    {
        BTSprite.spriteName = string.Empty;
        RateButton.SetActive(false);
    }
    void Update()
    {
    }
    void OnStar(GameObject button)
    {
    }
    void OnStarHover(GameObject button)
    {
        RateButton.SetActive(true);
        // The button name must parse as an integer no larger than StarSprites.Length; a value of 3
        // lights indices 0 to 2 and resets the rest.
        Starval = int.Parse(button.name);
        if (Starval <= 2)
        {
            BTSprite.spriteName = "contact";
        }
        else
        {
            BTSprite.spriteName = "rate";
        }
        for (int i = 0; i < Starval; i++)
        {
            StarSprites[i].spriteName = "star";
        }

        for (int i = Starval; i < StarSprites.Length; i++)
        {
            StarSprites[i].spriteName = "star-base";
        }

    }
    public void OnRate()
    {
        // Starval starts at 0, so calling OnRate before any hover takes the email branch.
        if (Starval <= 2)
        {
            subject = "Car Parking Simulator Zombie Apocalypse 3D Feedback";
            // The subject and body are escaped so that spaces and punctuation survive inside the
            // mailto query string.
            subject = WWW.EscapeURL(subject);
            body = "Please share your feedback so that we can greatly improve the game in the future.";
            body = WWW.EscapeURL(body);
            Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
        }
        if (Starval > 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.melrivo.zombieapocalypseparking");
        }
    }

}
