/*
 * Chooses music and chart by scene build index, starts the music, then spawns waves from a
 * coroutine. Every wave gets the same per-step speed, and the pause after each spawn equals that
 * entry's length. After the last wave, Player.WaveOver runs a second later.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

public class Spawner : MonoBehaviour {
    public Player player;
    public GameObject wave;
    public AudioSource aud;
    private List<Constants.WaveForm> timestamps;
    private float offset;
    private float delay;

    void Start() {
        int lvl = SceneManager.GetActiveScene().buildIndex;
        print("IHOPE THIS WORKS " + lvl);
        if (lvl == 1) {
            aud.clip = Resources.Load<AudioClip>("Sound/lv1");
            timestamps = Constants.level1Chart;
            delay = 0.5f;
        } else {
            aud.clip = Resources.Load<AudioClip>("Sound/lv2");
            timestamps = Constants.level2Chart;
            // Offset is taken off the first ts_start, so level 2's 7.74 gives 1.74 s of travel.
            offset = 6f;
            delay = 6f;
        }
        aud.Play();
        StartCoroutine(Level());
    }

    IEnumerator Level() {
        if (delay > 0) yield return new WaitForSeconds(delay);
        float start_const = timestamps[0].ts_start - offset;
        // Distance 21 covered in start_const seconds, divided into per-step movement: with fixed
        // step 0.02 and start_const 2.05, stepDistance = 21 / 2.05 / 50 ≈ 0.205 units per step.
        float stepDistance = 21.0f / start_const / (1/Time.fixedDeltaTime);
        for (int i = 0; i < timestamps.Count; i++) {
            Constants.WaveForm wv = timestamps[i];
            float diff = wv.ts_end - wv.ts_start;
            // Passing true keeps the prefab's own world position while parenting it to the
            // spawner.
            GameObject go = Instantiate(wave, gameObject.transform, true);
            go.GetComponent<Wave>().SetWave(stepDistance, wv.wt);
            // Realtime waits ignore Time.timeScale, unlike the initial delay and the final wait.
            yield return new WaitForSecondsRealtime(diff);
        }
        yield return new WaitForSeconds(1);
        player.WaveOver();
    }
}
