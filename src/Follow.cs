/*
 * Moves the camera after its Target every LateUpdate. The camera sits at LastTarget + Offset and
 * looks at a point half a unit above LastTarget. Offset turns about the vertical axis at RotSpeed
 * degrees per second. LastTarget only updates while the target is above y = 0, so the camera holds
 * its place when the target sinks. ShakeIt runs a 0.3-second coroutine that writes Shake, which
 * LateUpdate mixes into both the offset direction and the look point. Keys 1 to 5 and 7 replace
 * the offset or speed for the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Follow : MonoBehaviour {

    public GameObject Target;
    public Vector3 Offset;
    public float RotSpeed;

    protected Vector3 LastTarget;
    /// <summary>
    /// Shake is the current jitter vector. ShakeHard also tilts the up vector.
    /// </summary>
    protected Vector3 Shake;
    protected bool ShakeHard;

    private void Start() {

    }

    public void ShakeIt(bool hard) {
        StartCoroutine(CoShake(hard));
    }

    private IEnumerator CoShake(bool hard) {
        float time = 0;
        ShakeHard = hard;
        while(time < .3f) {
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
            // Perlin noise is sampled along time in three separate rows, giving smooth values of
            // about −1 to 1 per axis. These are scaled by 0.3 for a soft shake.
            Shake.x = (Mathf.PerlinNoise(time * 15, .3f) - 0.5f) * 2 * (hard ? 1 : .3f);
            Shake.y = (Mathf.PerlinNoise(time * 15, .6f) - 0.5f) * 2 * (hard ? 1 : .3f);
            Shake.z = (Mathf.PerlinNoise(time * 15, .9f) - 0.5f) * 2 * (hard ? 1 : .3f);
            // The shake fades linearly: it is halved at 0.15 s and reaches zero at 0.3 s.
            Shake *= (.3f - time) / .3f;
        }
        Shake = Vector3.zero;
        ShakeHard = false;
    }
    protected float up;
    private void LateUpdate() {
        if (Target == null) {
            return;
        }
        if(Target.transform.position.y > 0) {
            LastTarget = Target.transform.position;
        }
        Vector3 offset = Offset;
        float speed = RotSpeed;
        if(Input.GetKey("1")) {
            offset = new Vector3(1, 2, 1);
        }
        if (Input.GetKey("2")) {
            speed = 20;
        }
        if (Input.GetKey("3")) {
            offset = new Vector3(1, 1, 1);
        }
        if (Input.GetKey("4")) {
            offset = new Vector3(2, 1, 2);
        }
        if (Input.GetKey("5")) {
            offset = new Vector3(2, 2, 2);
        }
        if (Input.GetKey("6")) {
            Destroy(FindObjectOfType<Canvas>());
        }
        // Pressing 7 resets the height, and holding it raises the height by 2 units per second.
        if (Input.GetKeyDown("7")) {
            up = 0;
        }
        if (Input.GetKey("7")) {
            up += Time.deltaTime * 2;
            offset = new Vector3(0.5f, up, 0.5f);
        }
        // The shake turns the direction of the offset but keeps its length, so the camera distance
        // stays fixed.
        offset = (offset + Shake).normalized * offset.magnitude;
        transform.position = LastTarget + offset;
        transform.LookAt(LastTarget + Shake + Vector3.up * 0.5f, Vector3.up + (ShakeHard ? Shake.normalized / 40f : Vector3.zero));
        // Only the stored Offset rotates, so the key overrides return to the rotated angle once
        // the key is released.
        Offset = Quaternion.AngleAxis(Time.deltaTime * speed,Vector3.up) * Offset;
    }

}
