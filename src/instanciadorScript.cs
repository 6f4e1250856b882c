/*
 * Every 4 seconds after a random start, spawns one of four arrow prefabs chosen at random and
 * hands it to sorteador, which files it by tag into the matching static list on colision.
 */
using UnityEngine;

public class instanciadorScript : MonoBehaviour
{
public Transform Flechaup;
public Transform Flechadown;
public Transform FlechaLeft;
public Transform FlechaRigh;
private float Timer;
private int select;
private GameObject nuevo;
void Start()
{
    // Int overload: the first spawn waits 0 to 4 whole seconds.
    Timer= Random.Range (0, 5);
}


void FixedUpdate()
{
    
            Timer-=Time.deltaTime;
    if(Timer <= 0){
        
        // The max is exclusive, so select is 0–3 and each switch case is reachable with equal
        // odds.
        select= Random.Range(0, 4);
        
        switch(select)
        {
            case 0:

            nuevo= Instantiate (Flechaup.gameObject);
                    sorteador();
                    break;
            case 1: 
                 nuevo= Instantiate (Flechadown.gameObject);
                         sorteador();
                                    break;
            case 2:    
                 nuevo= Instantiate (FlechaLeft.gameObject);
                        sorteador();
                                    break;
            case 3:   
                 nuevo=Instantiate (FlechaRigh.gameObject);
                        sorteador();
                                    break;
        }
        // Int bounds with an exclusive max always give 4.
        Timer= Random.Range (4, 5);
    }
}
/// <summary>
/// Reads the shared field nuevo, so it must run right after an Instantiate assigns it; the tag, not
/// the chosen case, decides the list, and a prefab with an unexpected tag stays in the scene
/// untracked.
/// </summary>
void sorteador()
{
    if(nuevo.gameObject.tag == "left"){
                        colision.leftArrows.Add(nuevo);

                    }
                    if(nuevo.gameObject.tag == "right"){
                        colision.rightArrows.Add(nuevo);

                    }
                    if(nuevo.gameObject.tag == "up"){
                        colision.upArrows.Add(nuevo);

                    }
                    if(nuevo.gameObject.tag == "down"){
                        colision.downArrows.Add(nuevo);

                    }
}
}
