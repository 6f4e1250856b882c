using UnityEngine;

public class baja : MonoBehaviour {

    /// <summary>
    /// Seconds between fall steps; each step lowers the block 0.1 units.
    /// </summary>
    private float fallInterval = 0.015f;

    // Start is called before the first frame update
    private void Start() {
        InvokeRepeating("MakeBlockFall", 0f, fallInterval);
    }

    // Update is called once per frame
    private void Update() {

        if (transform.position.y <= 0f) {
            CancelInvoke("MakeBlockFall");
        }
    }

    private void MakeBlockFall() {
        transform.position -= new Vector3(0f, 0.1f, 0f);
    }
}
