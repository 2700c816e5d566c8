using UnityEngine;

/// <summary>
/// Steers the agent to the player's position every frame; an object tagged Player must exist at
/// Awake.
/// </summary>
public class EnemyMovement : MonoBehaviour
{
    Transform player;               // Reference to the player's position.
    NavMeshAgent nav;               // Reference to the nav mesh agent.

    void Awake()
    {
        // Set up the references.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        nav = GetComponent<NavMeshAgent>();
    }


    void Update()
    {
        // Set the destination of the nav mesh agent to the player.
        nav.SetDestination(player.position);
    }
}
