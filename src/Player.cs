/*
 * Tracks health and ends the level. Wave calls ApplyDamage each step an unblocked wave touches the
 * player, Update calls Defeat at zero health, and Spawner's WaveOver picks Victory only while
 * health remains. Each ending hides the panel, disables the shield, and plays an animation and
 * music. It then loads a scene five seconds later through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Player : MonoBehaviour {
    public int health = 100;
    public AudioSource aud;
    public AudioSource sfx;
    public GameObject panel;
    public UIFill uiHealth;

    public Image defeat;
    public Image victory;

    private Animation ani;
    private Shield shield;

    /// <summary>
    /// Update calls Defeat every frame at zero health, so this flag keeps the sounds and the scene
    /// load from repeating.
    /// </summary>
    private bool isDead = false;

    void Start() {
        shield = GetComponentInChildren<Shield>();
        ani = GetComponent<Animation>();
    }

    void Update() { 
        if (health == 0) Defeat();
    }

    public void ApplyDamage() {
        // Stopping at zero keeps Update's exact test for 0 reachable; 100 points at 0.01 each
        // empty the bar.
        if (health > 0) {
            health--;
            uiHealth.Decrement(0.01f);
        }
    }

    public void LetsTitle() {
        SceneManager.LoadScene(0);
    }

    public void LetsDoNext() {
        int lvl = SceneManager.GetActiveScene().buildIndex;
        print(lvl);
        if (lvl == 1) SceneManager.LoadScene(2);
        else if (lvl == 2) SceneManager.LoadScene(0);
    }

    public void Defeat() {
        if (!isDead) {
            panel.transform.localScale = Vector3.zero;
            defeat.enabled = true;
            shield.enabled = false;
            ani.Play("Death");
            isDead = true;
            print("game over maaaan");
            aud.clip = Resources.Load<AudioClip>("Sound/lv_fail_REAL");
            aud.Play();

            sfx.clip = Resources.Load<AudioClip>("SFX/Death");
            sfx.Play();
            // Invoke finds the method by this name string, so the string must follow any rename.
            Invoke("LetsTitle", 5);
        }
    }

    public void Victory() {
        shield.enabled = false;
        victory.enabled = true;
        panel.transform.localScale = Vector3.zero;
        ani.Play("Victory");
        
        aud.clip = Resources.Load<AudioClip>("Sound/lv_win_REAL");
        aud.Play();
        Invoke("LetsDoNext", 5);
    }

    public void WaveOver() {
        if (health > 0) Victory();
    }
}
