/*
 * Spawns falling arrow clones and judges presses against this object's height. LateUpdate clones
 * one of four arrow prefabs when Timer runs out and appends the clone to the static list for its
 * direction. FixedUpdate counts Timer down and removes any oldest arrow that has fallen too far as
 * late. The four public press methods rate only the oldest arrow of their direction as perfect or
 * good and remove it. Each removal emits one particle with the matching material.
 */
using System.Collections.Generic;
using UnityEngine;

public class colision : MonoBehaviour {
    /// <summary>
    /// Static, so every colision instance shares them; index 0 is the oldest arrow, since clones
    /// are appended and only index 0 is removed.
    /// </summary>
    public static List<GameObject> leftArrows = new List<GameObject>();
    public static List<GameObject> rightArrows = new List<GameObject>();
    public static List<GameObject> upArrows = new List<GameObject>();
    public static List<GameObject> downArrows = new List<GameObject>();
    /// <summary>
    /// Each particle system's Renderer material is swapped to perfect, good or late right before it
    /// emits one particle.
    /// </summary>
    public ParticleSystem leftParticle;
    public ParticleSystem rightParticle;
    public ParticleSystem upParticle;
    public ParticleSystem downParticle;
    public Material perfect;
    public Material good;
    public Material late;
    private GameObject nuevo;
    /// <summary>
    /// Prefabs cloned by LateUpdate; the clones are not parented or moved here, so each appears
    /// where its prefab sits.
    /// </summary>
    public Transform Flechaup;
    public Transform Flechadown;
    public Transform FlechaLeft;
    public Transform FlechaRigh;

    /// <summary>
    /// Seconds until the next spawn; it starts at 0, so the first LateUpdate spawns at once.
    /// </summary>
    private float Timer;

    private int select;

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// Time.deltaTime read inside FixedUpdate returns the fixed step, so Timer falls in seconds,
    /// and late checks run at this fixed rate.
    /// </summary>
    private void FixedUpdate() {
        Timer -= Time.deltaTime;
        LatePressed();
    }

    private void LateUpdate() {
        if (Timer <= 0) {
            // Integer Range excludes the max, giving 0 to 3, one case per direction.
            select = Random.Range(0, 4);
            switch (select) {
                case 0:
                    nuevo = Instantiate(Flechaup.gameObject);
                    upArrows.Add(nuevo);
                    break;

                case 1:
                    nuevo = Instantiate(Flechadown.gameObject);
                    downArrows.Add(nuevo);
                    break;

                case 2:
                    nuevo = Instantiate(FlechaLeft.gameObject);
                    leftArrows.Add(nuevo);
                    break;

                case 3:
                    nuevo = Instantiate(FlechaRigh.gameObject);
                    rightArrows.Add(nuevo);
                    break;

            }
            // Integer Range(4, 5) can only return 4, so arrows spawn 4 seconds apart.
            Timer = Random.Range(4, 5);
        }
    }

    void Update() {
        Debug.Log(leftArrows.Count + "-" + upArrows.Count + "-" + downArrows.Count + "-" + rightArrows.Count);
    }

    /// <summary>
    /// Offset is arrow y minus this object's y; an arrow at y 1.3 over this object at y 2.0 gives
    /// -0.7, at or below -0.6, so it counts as missed.
    /// </summary>
    private void LatePressed() {
        if (leftArrows.Count > 0 && leftArrows[0].transform.position.y - transform.position.y <= -0.6) {
            Debug.Log("Late");
            // Destroy must read index 0 before RemoveAt shifts the next arrow into that slot;
            // Unity defers the actual destruction to the end of the frame.
            Destroy(leftArrows[0]);
            leftArrows.RemoveAt(0);
            leftParticle.GetComponent<Renderer>().material = late;
            leftParticle.Emit(1);
        }
        if (rightArrows.Count > 0 && rightArrows[0].transform.position.y - transform.position.y <= -0.6) {
            Debug.Log("Late");
            Destroy(rightArrows[0]);
            rightArrows.RemoveAt(0);
            rightParticle.GetComponent<Renderer>().material = late;
            rightParticle.Emit(1);
        }
        if (upArrows.Count > 0 && upArrows[0].transform.position.y - transform.position.y <= -0.6) {
            Debug.Log("Late");
            Destroy(upArrows[0]);
            upArrows.RemoveAt(0);
            upParticle.GetComponent<Renderer>().material = late;
            upParticle.Emit(1);
        }
        if (downArrows.Count > 0 && downArrows[0].transform.position.y - transform.position.y <= -0.6) {
            Debug.Log("Late");
            Destroy(downArrows[0]);
            downArrows.RemoveAt(0);
            downParticle.GetComponent<Renderer>().material = late;
            downParticle.Emit(1);
        }
    }

    /// <summary>
    /// Judges only the oldest left arrow; a press with no arrow within range does nothing.
    /// </summary>
    public void LeftPressed() {
        // Perfect needs the arrow's y level with this object's y, to within half of its 0.1 fall step.
        if (leftArrows.Count > 0 && Mathf.Abs(leftArrows[0].transform.position.y - transform.position.y) < 0.05f) {
            Destroy(leftArrows[0]);
            leftArrows.RemoveAt(0);
            leftParticle.GetComponent<Renderer>().material = perfect;
            leftParticle.Emit(1);
        }
        // Otherwise good accepts any offset from -0.5 to 0.5 inclusive, so one tap removes one arrow.
        else if (leftArrows.Count > 0 && leftArrows[0].transform.position.y - transform.position.y <= 0.5f) {
            if (leftArrows[0].transform.position.y - transform.position.y >= -0.5f) {
                Destroy(leftArrows[0]);
                leftArrows.RemoveAt(0);
                leftParticle.GetComponent<Renderer>().material = good;
                leftParticle.Emit(1);
            }
        }
    }

    /// <summary>
    /// Same rules as LeftPressed on the right list; for example, offset 0.3 fails the 0.05 perfect
    /// test but passes both good bounds.
    /// </summary>
    public void RightPressed() {
        if (rightArrows.Count > 0 && Mathf.Abs(rightArrows[0].transform.position.y - transform.position.y) < 0.05f) {
            Destroy(rightArrows[0]);
            rightArrows.RemoveAt(0);
            rightParticle.GetComponent<Renderer>().material = perfect;
            rightParticle.Emit(1);
        }
        else if (rightArrows.Count > 0 && rightArrows[0].transform.position.y - transform.position.y <= 0.5f) {
            if (rightArrows[0].transform.position.y - transform.position.y >= -0.5f) {
                Debug.Log("good");
                Destroy(rightArrows[0]);
                rightArrows.RemoveAt(0);
                rightParticle.GetComponent<Renderer>().material = good;
                rightParticle.Emit(1);
            }

        }
    }

    /// <summary>
    /// Same rules for up; an offset of 0.7 matches neither branch, so the arrow stays and keeps
    /// falling.
    /// </summary>
    public void UpPressed() {
        if (upArrows.Count > 0 && Mathf.Abs(upArrows[0].transform.position.y - transform.position.y) < 0.05f) {
            Debug.Log("perfect");
            Destroy(upArrows[0]);
            upArrows.RemoveAt(0);
            upParticle.GetComponent<Renderer>().material = perfect;
            upParticle.Emit(1);
        }
        else if (upArrows.Count > 0 && upArrows[0].transform.position.y - transform.position.y <= 0.5f) {
            if (upArrows[0].transform.position.y - transform.position.y >= -0.5f) {
                Debug.Log("good");
                Destroy(upArrows[0]);
                upArrows.RemoveAt(0);
                upParticle.GetComponent<Renderer>().material = good;
                upParticle.Emit(1);
            }

        }
    }

    /// <summary>
    /// Same rules for down; an offset of exactly 0.5 or -0.5 still counts as good.
    /// </summary>
    public void DownPressed() {
        if (downArrows.Count > 0 && Mathf.Abs(downArrows[0].transform.position.y - transform.position.y) < 0.05f) {
            Debug.Log("perfect");
            Destroy(downArrows[0]);
            downArrows.RemoveAt(0);
            downParticle.GetComponent<Renderer>().material = perfect;
            downParticle.Emit(1);
        }
        else if (downArrows.Count > 0 && downArrows[0].transform.position.y - transform.position.y <= 0.5f) {
            if (downArrows[0].transform.position.y - transform.position.y >= -0.5f) {
                Debug.Log("good");
                Destroy(downArrows[0]);
                downArrows.RemoveAt(0);
                downParticle.GetComponent<Renderer>().material = good;
                downParticle.Emit(1);
            }

        }
    }

    /// <summary>
    /// Adds nuevo to the direction list named by its tag; a tag outside the four leaves it in no
    /// list.
    /// </summary>
    private void sorteador() {

        if (nuevo.gameObject.tag == "left") {
            leftArrows.Add(nuevo);
        }
        if (nuevo.gameObject.tag == "right") {
            rightArrows.Add(nuevo);
        }
        if (nuevo.gameObject.tag == "up") {
            upArrows.Add(nuevo);
        }
        if (nuevo.gameObject.tag == "down") {
            downArrows.Add(nuevo);
        }
    }

}
