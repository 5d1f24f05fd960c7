using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UITitle : MonoBehaviour {
    public string level1;

    // Start is called before the first frame update
    void Start() {
        
    }

    public void QuitGame() {
        Debug.Log("Application Closing");
        Application.Quit();
    }

    public void StartGame() {
        Debug.Log("Yep");
        // level1 is a scene name set in the inspector; an empty or unknown name makes LoadScene
        // fail.
        SceneManager.LoadScene(level1);
    }
}
