using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Destroyit : MonoBehaviour {
   

    void Start() {
        // Countdown begins at Start, so removal comes three seconds after activation.
        Destroy(this.gameObject, 3);
    }

    // Update is called once per frame
    void Update() {

    }
}
