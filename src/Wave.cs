/*
 * Moves a wave left by a fixed distance each physics step and damages the player while touching
 * the player without being blocked. Spawner calls SetWave right after spawning. Triggers then
 * drive the state: entering the shield stores it, entering the player sets Shielding, leaving the
 * shield sets None, and leaving the player destroys the wave.
 */
using UnityEngine;

public class Wave : MonoBehaviour {
    public int speed = 1;
    Vector3 offset;
    Player player;
    Shield shield;
    Constants.WaveType wavetype;

    State currentState = State.None;

    public enum State {
        None,
        Shielding,
        Damaging
    }

    void Start() {
    }

    /// <summary>
    /// Moving in FixedUpdate ties speed to the physics step, matching how Spawner
    /// computes stepDistance.
    /// </summary>
    void FixedUpdate() {
        gameObject.transform.Translate(offset);
        // The && order means IsShielded, and its sound, runs only while Shielding with both
        // references set. Each unblocked step costs one health point.
        if (currentState == State.Shielding && shield && player && (!shield.IsShielded(wavetype))) {
            player.ApplyDamage();
        }
    }

    public void SetWave(float speed, Constants.WaveType w) {
        wavetype = w;
        offset = new Vector3(-speed, 0);
        gameObject.GetComponent<Renderer>().material.color = Constants.ToColor(w);
        switch(w) {
            case Constants.WaveType.Small:
                // Small waves sit 1.5 units lower and Large 1.5 higher; Medium stays at the spawn
                // height.
                gameObject.transform.Translate(Vector3.down * 1.5f);
                break;
            case Constants.WaveType.Large:
                gameObject.transform.Translate(Vector3.up * 1.5f);
                break;
            default:
                break;

        }
    }

    void OnTriggerEnter(Collider other) {
        print(other.gameObject.tag);
        if (other.gameObject.CompareTag("Shield")) {
            print("uhh wut?");
            shield = other.GetComponent<Shield>();
            print("Got shield?: " + (shield == null));
        }
        else if (other.gameObject.CompareTag("Player")) {
            player = other.GetComponent<Player>();
            currentState = State.Shielding;
        }
        else {
            print("How'd we get here?");
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.CompareTag("Player")) {
            Destroy(gameObject);
        }
        else if (other.gameObject.CompareTag("Shield")) {
            currentState = State.None;
        }
    }
}
