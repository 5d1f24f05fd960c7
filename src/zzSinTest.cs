/*
 * Moves thing along a sine curve, stepping x by 1 and setting the height to sin(x) once per real
 * second for 20 steps. It then waits five scaled seconds and prints the time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class zzSinTest : MonoBehaviour {
    float height;
    float x;
    float t;
    public GameObject thing;

    void Start() {
        StartCoroutine(FollowSine());
    }

    void Update() { }


    IEnumerator FollowSine() {
        for(int i = 0; i < 20; i++) {
            t++;
            x++;
            height = Mathf.Sin(x);
            thing.transform.position = new Vector3(x, height);
            yield return new WaitForSecondsRealtime(1);
        }
        
        yield return new WaitForSeconds(5);
        print(Time.time);
    }
}
