/*
 * Hooks the attached Button so a click stores Initials as the scene to load, then opens the
 * Loading scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class PlayerGame : MonoBehaviour {

	void Start () 
     {
          this.transform.GetComponent<Button>().onClick.AddListener (PlayGame);
     }
	
	void Update () 
     {
	}

     public void PlayGame()
     {
          GlobelScene.SceneName = "Initials";
          Application.LoadLevel("Loading");
     }
}
