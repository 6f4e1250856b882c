/*
 * Spawns a copy of one prefab on a countdown and files it, by its tag, into one of the four static
 * lists on colision; an object with any other tag is spawned but not filed.
 */
using UnityEngine;

public class Instancer : MonoBehaviour
{

public Transform prefabFlecha;
private GameObject nuevo;
private float Timer;
public static int maxtiempo;
void Start()
{
    // The int overload excludes its maximum, so the first spawn waits a whole 0 to 4 seconds.
    Timer= Random.Range (0, 5);
}


void FixedUpdate()
{

    // Reseeds Unity's shared generator from the current millisecond (0–999) on every fixed step,
    // which also changes the sequence every other script draws from.
    Random.InitState(System.DateTime.Now.Millisecond);
            // Inside FixedUpdate, Time.deltaTime returns the fixed step.
            Timer-=Time.deltaTime;
    if(Timer <= 0){

            nuevo= Instantiate (prefabFlecha.gameObject);
           
                    if(nuevo.gameObject.tag == "left"){
                        colision.leftArrows.Add(nuevo);
                        Debug.Log("let");
                                            Random.InitState(System.DateTime.Now.Millisecond);

                    }
                    if(nuevo.gameObject.tag == "right"){
                        colision.rightArrows.Add(nuevo);
                                            Debug.Log("right");
                                            Random.InitState(System.DateTime.Now.Millisecond);

                    }
                    if(nuevo.gameObject.tag == "up"){
                        colision.upArrows.Add(nuevo);
                                            Debug.Log("up");
                                            Random.InitState(System.DateTime.Now.Millisecond);

                    }
                    if(nuevo.gameObject.tag == "down"){
                        colision.downArrows.Add(nuevo);
                                            Debug.Log("down");
                                            Random.InitState(System.DateTime.Now.Millisecond);

                    }
        // Both bounds are ints and the max is exclusive, so this always yields 4: later spawns
        // come every 4 seconds.
        Timer= Random.Range (4, 5);
    }
}
}
