/*
 * Two projectile components share one flow: Start caches a child Light, Update flickers it, and
 * the traslado coroutine stores owner and damage, then loops per frame until mover is false. A
 * trigger hit on an "Enemigo"-tagged object clears mover, sends both values by SendMessage and
 * destroys the projectile; only parpadeo moves while looping.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MagicBolt:MonoBehaviour {
public Transform posicionA ;
public Transform padre ;
public int dano ;
public bool mover=true ;
public Light LightSource ;
public virtual  void  Start (){
LightSource = (Light)this.GetComponentInChildren(typeof(Light));
}
public virtual  void  Update (){
LightSource.intensity = UnityEngine.Random.Range(0.4f, 1f);
}
public virtual  IEnumerator  traslado ( Transform t ,   int d ,  Transform o) {
padre = t;
dano = d;
mover = true;
while (mover) yield return null;
print("terminado");
}
public virtual  void  recepcion (){
}
public virtual  void  OnTriggerEnter ( Collider other ){
if (other.tag == "Enemigo"){
mover = false;
// Invokes a method named padre on the enemy's scripts; DontRequireReceiver avoids an error when
// none has one.
other.SendMessage("padre", padre, SendMessageOptions.DontRequireReceiver);
other.SendMessage("dano", dano, SendMessageOptions.DontRequireReceiver);
UnityEngine.Object.Destroy(this.gameObject);
}
}
}
[System.Serializable]
public class parpadeo:MonoBehaviour {
public Light LightSource ;
public Transform posicionA ;
public Transform padre ;
public int dano ;
public bool mover=true ;
public virtual  void  Start (){
LightSource = (Light)this.GetComponentInChildren(typeof(Light));
}
public virtual  void  Update (){
LightSource.intensity = UnityEngine.Random.Range(0.1f, 1f);
}
public virtual  IEnumerator  traslado ( Transform t ,   int d ,  Transform o) {
padre = t;
dano = d;
mover = true;
while (mover){
// Steps at most 0.3 units per frame toward a point 1.3 above o, reread each frame; from 3 units
// away this takes 10 frames.
transform.position = Vector3.MoveTowards(transform.position, new UnityEngine.Vector3(o.position.x, o.position.y + 1.3f, o.position.z), 0.3f);
yield return null;
}
print("terminado");
}
public virtual  void  OnTriggerEnter ( Collider other ){
if (other.tag == "Enemigo"){
mover = false;
other.SendMessage("padre", padre, SendMessageOptions.DontRequireReceiver);
other.SendMessage("dano", dano, SendMessageOptions.DontRequireReceiver);
UnityEngine.Object.Destroy(this.gameObject);
}
}
}
