using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zzSinTest : MonoBehaviour {
    float x;
    float y;
    float t;
    public GameObject thing;

    void Start() {
        StartCoroutine(Level());
    }

    void Update() { }


    /// <summary>
    /// Moves the object one unit right per real second for 20 seconds, its height following sin of
    /// that x.
    /// </summary>
    IEnumerator Level() {
        for(int i = 0; i < 20; i++) {
            t++;
            y++;
            x = Mathf.Sin(y);
            thing.transform.position = new Vector3(y, x);
            yield return new WaitForSecondsRealtime(1);
        }
        
        yield return new WaitForSeconds(5);
        print(Time.time);
    }
}
