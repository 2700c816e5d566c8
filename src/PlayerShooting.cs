/*
 * Fires a hitscan shot from the object's position along its forward axis while Fire1 is held, at
 * most once per timeBetweenBullets and not while timeScale is 0. Each shot restarts the timer,
 * plays sound, particles and light, and draws a line to the hit point or to full range. An
 * EnemyAttribures on a hit in the Shootable layer loses damagePerShot life.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerShooting : MonoBehaviour
{
    float timer;                                    
    Ray shootRay;                                   
    RaycastHit shootHit;                            
    int shootableMask;                              
    ParticleSystem gunParticles;                    
    LineRenderer gunLine;                           
    AudioSource gunAudio;                           
    Light gunLight;
    public int damagePerShot = 20;                  
    public float timeBetweenBullets = 0.15f;        
    public float range = 100f; 
    float effectsDisplayTime = 0.2f;
    
    void Awake ()
    {
        shootableMask = LayerMask.GetMask ("Shootable");
        gunParticles = GetComponent<ParticleSystem> ();
        gunLine = GetComponent <LineRenderer> ();
        gunAudio = GetComponent<AudioSource> ();
        gunLight = GetComponent<Light> ();
    }


    void Update ()
    {
        timer += Time.deltaTime;

        if(Input.GetButton ("Fire1") && timer >= timeBetweenBullets && Time.timeScale != 0)
        {
            Shoot ();
        }

        // Effects stay on for a fraction of the fire interval: 0.15 × 0.2 = 0.03 s after a shot,
        // the line and light are switched off.
        if(timer >= timeBetweenBullets * effectsDisplayTime)
        {
            DisableEffects ();
        }
    }

    public void DisableEffects ()
    {
        gunLine.enabled = false;
        gunLight.enabled = false;
    }

    void Shoot ()
    {
        timer = 0f;

        gunAudio.Play ();

        gunLight.enabled = true;

        gunParticles.Stop ();
        gunParticles.Play ();

        gunLine.enabled = true;
        gunLine.SetPosition (0, transform.position);



        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;

        // The Shootable mask limits the ray to that layer, out to range units.
        if(Physics.Raycast (shootRay, out shootHit, range, shootableMask))
        {
            EnemyAttribures enemyHealth = shootHit.collider.GetComponent <EnemyAttribures> ();
            if(enemyHealth != null)
            {
				enemyHealth.CurrentLife -= damagePerShot;
            }
            gunLine.SetPosition (1, shootHit.point);
        }
        else
        {
            gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
        }
    }
}
