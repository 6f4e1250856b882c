using UnityEngine;

public class baja : MonoBehaviour {

    /// <summary>
    /// Seconds between fall steps, not a distance; each step lowers the block 0.1 units.
    /// </summary>
    private float fallSpeed = 0.015f;

    // Start is called before the first frame update
    private void Start() {
        InvokeRepeating("MakeBlockFall", 0f, fallSpeed);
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
