/*
 * Loads the scene named in GlobelScene.SceneName in the background while a fill bar climbs one
 * percent per frame toward the reported progress. The scene is activated once the bar reaches 100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TestChange : MonoBehaviour {
   
     private float fps = 10.0f;
     private float time;
     private int nowFram;
     private AsyncOperation async;//异步加载场景
     public Image m_pProgress;
     private int progress;
	void Start () 
     {
          StartCoroutine(LoadScenes());
	}

     IEnumerator LoadScenes() //异步提示协程
     {
          int nDisPlayProgress = 0;
          async = Application.LoadLevelAsync(GlobelScene.SceneName);
          // While activation is held, Unity reports progress up to 0.9 and then waits, which is
          // why the bar is finished by hand after the loop.
          async.allowSceneActivation = false;
          while (async.progress < 0.9f)//加游戏到达90%时停止
          {
               progress = (int)(async.progress*100);//当前转场百分比
               while(nDisPlayProgress<progress)
               {
                    ++nDisPlayProgress;
                    // One step per frame means at least 100 frames pass before activation, even
                    // when loading is instant.
                    m_pProgress.fillAmount = nDisPlayProgress/100.0f;
                    yield return new WaitForEndOfFrame();
               
               }
                    
               yield return null;
          }
          progress = 100;
          while(nDisPlayProgress<progress)
          {
               ++nDisPlayProgress;
               m_pProgress.fillAmount = nDisPlayProgress/100.0f;
               yield return new WaitForEndOfFrame();
          }
          
          async.allowSceneActivation = true;
     }
	// Update is called once per frame
	void Update () 
     {
	
	}
}
