/*
 * One tile of the field. While FLOATING, its mesh bobs on a sine whose phase comes from its
 * position along Wave, so neighboring tiles move as a wave. Drown switches it to DROWNING, which
 * sinks and tilts the mesh over 5 s, turns the collider into a trigger after 1.5 s, and then calls
 * SetBorder, which leaves it GONE. IsBorder reads the trigger flag. A tile therefore counts as
 * border from 1.5 s into its sink onward, and every SetBorder tile does too. DeleteNeighbors
 * clears links in both directions.
 */
using UnityEngine;

public class Hexagon : MonoBehaviour {
    public enum State {
        FLOATING,
        DROWNING,
        GONE
    };

    [HideInInspector]
    public Hexagon[] Neighbors = new Hexagon[6];

    public float Amplitude = 0.1f;
    public float Speed = 0.2f;
    public Vector2 Wave;


    /// <summary>
    /// AnimationTick is the phase in radians while floating and the seconds since Drown while
    /// drowning.
    /// </summary>
    protected float AnimationTick;
    protected Vector3 AnimationStartPos;
    protected Quaternion AnimationStartRot;

    protected State CurrentState;

    protected MeshRenderer Mesh;

    /// <summary>
    /// NeighborCount, from 0 to 6, sets the tile's weight in Field.DrownRandom.
    /// </summary>
    public int NeighborCount {
        get {
            int count = 0;
            for(int i = 0; i < Neighbors.Length; i++) {
                if(Neighbors[i] != null) {
                    count++;
                }
            }
            return count;
        }
    }

    /// <summary>
    /// Sums the neighbors' own counts. For example, two neighbors with 6 and 4 neighbors give 10.
    /// </summary>
    public int NeighborNeighborCount {
        get {
            int count = 0;
            for (int i = 0; i < Neighbors.Length; i++) {
                if (Neighbors[i] != null) {
                    count += Neighbors[i].NeighborCount;
                }
            }
            return count;
        }
    }

    [HideInInspector]
    public Collider Collider;

    public bool IsBorder {
        get {
            return Collider.isTrigger;
        }
    }

    /// <summary>
    /// GONE stops FixedUpdate from touching the mesh it just destroyed. Unlinking lowers the
    /// NeighborCount of the surrounding tiles.
    /// </summary>
    public void SetBorder() {
        CurrentState = State.GONE;
        Collider.isTrigger = true;
        Destroy(Mesh.gameObject);
        Destroy(GetComponent<AudioSource>());
        DeleteNeighbors();
    }

    private void Awake() {
        Collider = GetComponent<Collider>();
        CurrentState = State.FLOATING;
        Mesh = GetComponentInChildren<MeshRenderer>();
    }

    private void Start() {
        // Start runs after Field has moved the new tile, so this records its placed pose.
        AnimationStartPos = Mesh.transform.position;
        AnimationStartRot = Mesh.transform.rotation;
        // The phase is Dot(position, (Wave.x, 0, Wave.y)). For example, position (1.72, 0, 0) with
        // Wave (1, 0) gives 1.72 rad.
        AnimationTick = Vector3.Dot(transform.position, new Vector3(Wave.x, 0, Wave.y));
    }

    private void FixedUpdate() {
        switch (CurrentState) {
            case State.FLOATING:
                AnimationTick += Time.fixedDeltaTime * Speed;
                // Wrapping keeps the phase between 0 and 2π.
                AnimationTick %= Mathf.PI * 2;
                Mesh.transform.position = AnimationStartPos + Vector3.up * Mathf.Sin(AnimationTick) * Amplitude;
                break;
            case State.DROWNING:
                AnimationTick += Time.fixedDeltaTime;
                // Height moves toward −2 over 5 s. Once the collider is a trigger, the mesh drops
                // a further unit.
                Mesh.transform.position = Vector3.Lerp(AnimationStartPos, new Vector3(AnimationStartPos.x, -2f, AnimationStartPos.z), AnimationTick / 5f) - (Collider.isTrigger ? Vector3.up : Vector3.zero);
                // The tilt axis is the mesh's direction from the world origin, turned 90° about
                // the vertical.
                Quaternion end = Quaternion.AngleAxis(45f, Quaternion.AngleAxis(90f, Vector3.up) * Mesh.transform.position.normalized);
                Mesh.transform.rotation = Quaternion.Lerp(AnimationStartRot, end, AnimationTick / 5f);
                if(AnimationTick > 1.5f && !Collider.isTrigger) {
                    Collider.isTrigger = true;
                }
                if (AnimationTick > 5f) {
                    SetBorder();
                }
                break;
            case State.GONE:
                break;
        }
    }

    public void Drown() {
        // Only floating tiles can start drowning, so repeated calls do nothing.
        if (CurrentState != State.FLOATING) {
            return;
        }
        CurrentState = State.DROWNING;
        AnimationTick = 0;
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Each neighbor's opposite slot, (i + 3) % 6, is cleared before this tile's own slots.
    /// </summary>
    public void DeleteNeighbors() {
        if (Neighbors[0] != null) {
            Neighbors[0].Neighbors[3] = null;
        }
        if (Neighbors[1] != null) {
            Neighbors[1].Neighbors[4] = null;
        }
        if (Neighbors[2] != null) {
            Neighbors[2].Neighbors[5] = null;
        }
        if (Neighbors[3] != null) {
            Neighbors[3].Neighbors[0] = null;
        }
        if (Neighbors[4] != null) {
            Neighbors[4].Neighbors[1] = null;
        }
        if (Neighbors[5] != null) {
            Neighbors[5].Neighbors[2] = null;
        }
        Neighbors[0] = null;
        Neighbors[1] = null;
        Neighbors[2] = null;
        Neighbors[3] = null;
        Neighbors[4] = null;
        Neighbors[5] = null;
    }
}
