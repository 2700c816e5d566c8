/*
 * Runs a per-frame input loop that aims and casts two abilities at the point under the mouse.
 * ComprobarLanzamiento loops while comprobar is true. Holding 1 aims habRotar, pressing 2 toggles
 * placing habSeguir, mouse motion re-aims using only hits tagged Suelo, and the left button casts.
 * A cast clears comprobar so the loop ends, then LanzarMagia1 or LanzarMagia2 plays its timed
 * sequence, sets comprobar again and restarts the loop, so input is ignored while a cast plays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class activaryseguirraton : MonoBehaviour
{
    private Vector3 coordRaton;

    private RaycastHit hit;

    private Ray ray;

    public GameObject habRotar;

    public GameObject objetoDanoHabRotar;

    public GameObject proyectorRotar;

    public GameObject animacionRotar;

    /// <summary>
    /// Seconds the rotate cast keeps its damage object and animation active.
    /// </summary>
    [Range(0.01f, 3f)]
    public float duracionHabRotar;

    /// <summary>
    /// True while key 1 is held and habRotar is aiming; cleared on release or after LanzarMagia1.
    /// </summary>
    public bool magia1;

    private float distanciaMagiaSeguir;

    public GameObject habSeguir;

    public GameObject objetoDanoHabSeguir;

    public GameObject proyectorSeguir;

    public GameObject animacionSeguir;

    /// <summary>
    /// Horizontal distance, in world units, at or beyond which follow aiming is cancelled.
    /// </summary>
    [Range(10f, 20f)]
    public int distMaxMagiaSeguir;

    [Range(1f, 5f)]
    public float duracionHabSeguir;

    [Range(1f, 5f)]
    public float retardoDanoHabSeguir;

    public bool magia2;

    public bool magia3;

    public LanzamientoMagia lanzamientoMagia;

    /// <summary>
    /// Loop condition for ComprobarLanzamiento; set true in the constructor so the coroutine
    /// started in Start runs at once.
    /// </summary>
    public bool comprobar;

    public activaryseguirraton()
    {
        comprobar = true;
    }

    public virtual void Start()
    {
        // Both ability roots start hidden until a key shows them.
        habRotar.SetActive(false);
        habSeguir.SetActive(false);
        StartCoroutine("ComprobarLanzamiento");
    }

    public virtual IEnumerator ComprobarLanzamiento()
    {
        // The yield at the end makes this one pass per frame; leaving the loop ends the coroutine,
        // and only the cast coroutines start it again.
        while (comprobar)
        {
            //activar funcion de lanzamiento de la magia 1 seguir raton
            if (Input.GetKey(KeyCode.Alpha1))
            {
                // GetKey is true on every frame key 1 is held, so the aim is refreshed each frame
                // from a new raycast; a miss leaves the previous state.
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    magia1 = true;
                    magia2 = false;
                    // With this object at (0,1,0) and a hit at (6,0,8), coordRaton is (6,1,8);
                    // keeping y level with this object makes later distances purely horizontal.
                    coordRaton = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                    habRotar.SetActive(true);
                    proyectorRotar.SetActive(true);
                    objetoDanoHabRotar.SetActive(false);
                    animacionRotar.SetActive(false);
                    habSeguir.SetActive(false);
                }
            }

            //switche hab2
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    // GetKeyDown fires once per press, so each press that hits something flips
                    // magia2, and a second press leaves follow mode.
                    magia2 = !magia2;
                    magia1 = false;
                    coordRaton = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                    distanciaMagiaSeguir = Vector3.Distance(transform.position, coordRaton);
                    habRotar.SetActive(false);
                    habSeguir.SetActive(true);
                    proyectorSeguir.SetActive(true);
                    objetoDanoHabSeguir.SetActive(false);
                    animacionSeguir.SetActive(false);
                    habSeguir.transform.position = coordRaton;
                }
            }

            //mientras magia1 o magia2 activa
            if (magia1 || magia2)
            {
                if (Input.GetAxis("Mouse X") != 0)
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // Unlike the key presses, these updates accept only hits on objects tagged
                    // Suelo, so moving over anything else keeps the last point.
                    if (Physics.Raycast(ray, out hit) && hit.transform.tag == "Suelo")
                    {
                        coordRaton = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                        habSeguir.transform.position = coordRaton;

                        if (magia1)
                        {
                            habRotar.transform.LookAt(coordRaton);
                        }
                        else if (magia2)
                        {
                            distanciaMagiaSeguir = Vector3.Distance(transform.position, coordRaton);
                            // With the (6,1,8) example at distance 10 and distMaxMagiaSeguir 10,
                            // this test fails, so habSeguir is hidden and follow mode ends.
                            if (!(distanciaMagiaSeguir >= distMaxMagiaSeguir))
                            {
                                habSeguir.SetActive(true);
                                habSeguir.transform.position = coordRaton;
                            }
                            else
                            {
                                habSeguir.SetActive(false);
                                magia2 = false;
                            }
                        }
                    }
                }
            }

            //mientras magia1 o magia2 activa
            if (magia1 || magia2)
            {
                // Same update as above for vertical mouse motion; if both axes move in one frame,
                // the second raycast uses the same mouse position.
                if (Input.GetAxis("Mouse Y") != 0)
                {
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit) && hit.transform.tag == "Suelo")
                    {
                        coordRaton = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                        habSeguir.transform.position = coordRaton;

                        if (magia1)
                        {
                            habRotar.transform.LookAt(coordRaton);
                        }
                        else if (magia2)
                        {
                            distanciaMagiaSeguir = Vector3.Distance(transform.position, coordRaton);
                            if (!(distanciaMagiaSeguir >= distMaxMagiaSeguir))
                            {
                                habSeguir.SetActive(true);
                                habSeguir.transform.position = coordRaton;
                            }
                            else
                            {
                                habSeguir.SetActive(false);
                                magia2 = false;
                            }
                        }
                    }
                }
            }

            // Releasing 1 without clicking cancels the aim.
            if (Input.GetKeyUp(KeyCode.Alpha1))
            {
                habRotar.SetActive(false);
                magia1 = false;
            }
            // GetMouseButton is true while held. Clearing comprobar before starting the cast makes
            // the while test fail after this frame's yield, so the loop does not launch again
            // during the cast.
            if (Input.GetMouseButton(0))
            {
                if (magia1)
                {
                    comprobar = false;
                    StartCoroutine("LanzarMagia1");
                }
                else if (magia2)
                {
                    comprobar = false;
                    StartCoroutine("LanzarMagia2");
                }
            }

            yield return null;
        }
    }

    public virtual void Update()
    {
        if (magia1 || magia2)
        {
            if (Input.GetMouseButton(1))
            {
                if (magia1)
                {
                    return;
                }
                else if (magia2)
                {
                }
            }
        }
    }

    public virtual void Lanzamiento()
    {
        switch (lanzamientoMagia)
        {
            case LanzamientoMagia.magia1:
                return;
            case LanzamientoMagia.magia2:
                return;
            case LanzamientoMagia.magia3:
                return;
            case LanzamientoMagia.magia4:
                break;
        }
    }

    public virtual IEnumerator LanzarMagia1()
    {
        proyectorRotar.SetActive(false);
        objetoDanoHabRotar.SetActive(true);
        animacionRotar.SetActive(true);
        // The Inspector limits this wait to 0.01 to 3 seconds.
        yield return new WaitForSeconds(duracionHabRotar);
        objetoDanoHabRotar.SetActive(false);
        animacionRotar.SetActive(false);
        habRotar.SetActive(false);
        // Key 1 may have been released during the cast; holding it aims again.
        magia1 = false;
        // comprobar must be true before the restart, or the new loop would exit at once.
        comprobar = true;
        StartCoroutine("ComprobarLanzamiento");
    }

    public virtual IEnumerator LanzarMagia2()
    {
        proyectorSeguir.SetActive(false);
        animacionSeguir.SetActive(true);
        // Damage starts only after this delay; with 2 and 3 seconds the cast lasts 5 seconds
        // before the loop resumes.
        yield return new WaitForSeconds(retardoDanoHabSeguir);
        objetoDanoHabSeguir.SetActive(true);
        yield return new WaitForSeconds(duracionHabSeguir);
        objetoDanoHabSeguir.SetActive(false);
        animacionSeguir.SetActive(false);
        habSeguir.SetActive(false);
        // magia2 was true when this cast began and nothing in this class changes it meanwhile, so
        // the flip leaves it false.
        magia2 = !magia2;
        comprobar = true;
        StartCoroutine("ComprobarLanzamiento");
    }

    public virtual void Main()
    {
    }
}
