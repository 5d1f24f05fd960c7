/*
 * Raises a shield against one wave type while A, S or D is held, and reports whether a wave is
 * blocked. A key press sets the tint, the remembered type, the hit sound and an out animation.
 * Releasing that key plays the matching in animation and clears the type and tint. Wave calls
 * IsShielded every physics step while touching the player, and each call plays either the chosen
 * hit sound or the damage sound.
 */
using UnityEngine;

public class Shield : MonoBehaviour {
    public AudioSource asource;
    public Animation ani;

    private AudioClip currentClip;
    private AudioClip damageTaken;
    private AudioClip shieldSwap;
    private AudioClip shieldLow;
    private AudioClip shieldMid;
    private AudioClip shieldHigh;

    private new Renderer renderer;

    /// <summary>
    /// Only the last pressed key is tracked: releasing an earlier key after pressing another leaves
    /// the shield up.
    /// </summary>
    private KeyCode pastCode;

    private Constants.WaveType? shieldingAgainst = null;

    void Start() {
        renderer = GetComponent<Renderer>();
        shieldLow = Resources.Load<AudioClip>("SFX/Shield Hit Low");
        shieldMid = Resources.Load<AudioClip>("SFX/Shield Hit Mid");
        shieldHigh = Resources.Load<AudioClip>("SFX/Shield Hit High");
        shieldSwap = Resources.Load<AudioClip>("SFX/Shield Swap");
        damageTaken = Resources.Load<AudioClip>("SFX/Damage Taken");
    }

    void PlayShieldSwap() {
        asource.clip = shieldSwap;
        asource.Play();
    }

    void ResetShield() {
        shieldingAgainst = null;
        renderer.material.color = new Color(255, 255, 255);
    }

    void Update() {
        // The else-if chain means A wins over S, and S over D, when they are pressed in the same
        // frame.
        if (Input.GetKeyDown(KeyCode.A)) {
            currentClip = shieldLow;
            PlayShieldSwap();
            renderer.material.color = Constants.ToColor(Constants.WaveType.Small);
            shieldingAgainst = Constants.WaveType.Small;
            ani.Play("ShieldLowOut");
            pastCode = KeyCode.A;
        }

        else if (Input.GetKeyDown(KeyCode.S)) {
            currentClip = shieldMid;
            PlayShieldSwap();
            renderer.material.color = Constants.ToColor(Constants.WaveType.Medium);
            shieldingAgainst = Constants.WaveType.Medium;
            ani.Play("ShieldMidOut");
            pastCode = KeyCode.S;
        }

        else if (Input.GetKeyDown(KeyCode.D)) {
            currentClip = shieldHigh;
            PlayShieldSwap();
            renderer.material.color = Constants.ToColor(Constants.WaveType.Large);
            shieldingAgainst = Constants.WaveType.Large;
            ani.Play("ShieldHighOut");
            pastCode = KeyCode.D;
        }

        // Checked after the press branches, so a key pressed and released in one frame ends with
        // the shield lowered.
        if (Input.GetKeyUp(pastCode)) {
            switch(pastCode) {
                case KeyCode.A:
                    ani.Play("ShieldLowIn");
                    break;
                case KeyCode.S:
                    ani.Play("ShieldMidIn");
                    break;
                case KeyCode.D: 
                    ani.Play("ShieldHighIn");
                    break;
            }
            
            ResetShield();
        }
    }

    public bool IsShielded(Constants.WaveType wave) {
        // Comparing to a nullable gives false when shieldingAgainst is null, so a lowered shield
        // never blocks.
        if (wave == shieldingAgainst) {
            // currentClip holds the hit sound chosen by the last key press.
            asource.clip = currentClip;
            asource.Play();
            return true;
        }
        asource.clip = damageTaken;
        asource.Play();
        return false;
    }
}
