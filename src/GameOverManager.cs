using UnityEngine;
using UnityEngine.UI;

public class GameOverManager : MonoBehaviour
{
    public PlayerAttribures playerHealth;   // Reference to the player's health.

    Animator anim;                          // Reference to the animator component.


    void Awake()
    {
        // Set up the reference.
        anim = GetComponent<Animator>();
    }


    /// <summary>
    /// The trigger is set again every frame while health stays at or below zero, not just once.
    /// </summary>
    void Update()
    {
        // If the player has run out of health...
        if (playerHealth.CurrentLife <= 0)
        {
            // ... tell the animator the game is over.
            anim.SetTrigger("GameOver");
        }
    }
}
