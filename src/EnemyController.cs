/*
 * Drives one computer-controlled penguin each frame by writing its Penguin's Input and InputSlide.
 * Update first clears both values and then runs PreventFalling. When a border hexagon lies within
 * SecurityRadius, Input points away from it and the other steps are skipped. Otherwise SlowDown
 * caps ground speed, Walk heads at half input toward a random target hexagon, and Attack may
 * replace that input with a slide toward a nearby penguin after a random reaction delay. Target,
 * ReactionWait and Reaction carry over between frames.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour {

    protected Penguin Penguin;
    protected Hexagon Target;
    protected GameManager GameManager;
    /// <summary>
    /// ReactionWait and Reaction form a timer. When someone first comes in range, Reaction gets a
    /// random delay of 0 to 1 s that counts down each frame. The flag is cleared when no one is in
    /// range, or while the slide is frozen, so the next encounter draws a fresh delay.
    /// </summary>
    protected bool ReactionWait;
    protected float Reaction;
    protected List<Penguin> PenguinsInRange = new List<Penguin>();

    /// <summary>
    /// PreventFalling takes over once the nearest border hexagon is closer than this distance.
    /// </summary>
    protected float SecurityRadius = 4f;

    private void Awake() {
        Penguin = GetComponent<Penguin>();
        GameManager = FindObjectOfType<GameManager>();
    }

    private void Start() {
        GameObject detector = new GameObject("Detector");
        detector.transform.parent = transform;
    }

    void Update() {
        if (Penguin.CurrentField == null || Penguin.CurrentState == Penguin.State.DEAD) {
            return;
        }

        // Inputs are cleared every frame, so only what the steps below write this frame reaches
        // the penguin.
        Penguin.Input = Vector3.zero;
        Penguin.InputSlide = false;

        // True means the input now points away from the edge and must not be overwritten this
        // frame.
        bool abort = PreventFalling();

        if (!abort) {
            SlowDown();
        }

        if (!abort) {
            Walk();
        }

        if (!abort) {
            Attack();
        }
    }

    private void SlowDown() {
        if (Penguin.CurrentState == Penguin.State.GROUNDED) {
            // Velocity is capped at 3 units per second only on the ground. For example, (4, 0, 3),
            // with magnitude 5, becomes (2.4, 0, 1.8).
            Penguin.Rigidbody.velocity = Vector3.ClampMagnitude(Penguin.Rigidbody.velocity, 3f);
        }
    }

    private bool PreventFalling() {
        Hexagon closestBorder = GameManager.Field.BorderHexagons.FindClosest(transform.position);
        if (Vector3.Distance(transform.position, closestBorder.transform.position) > SecurityRadius) {
            return false;
        }
        // The vector from the border hexagon to the penguin points inland. A new target is also
        // chosen, so the old one is dropped.
        Penguin.Input = transform.position - closestBorder.transform.position;
        Penguin.Input.Normalize();
        FindNewTarget();
        return true;
    }

    private void Attack() {
        Penguin.InputSlide = false;
        // While the slide is frozen and not in progress, there is no attack and the reaction timer
        // restarts.
        if (Penguin.IsSlideFreese && !Penguin.IsSliding) {
            ReactionWait = false;
            return;
        }
        GameManager.Penguins.FindRange(transform.position, 2f, ref PenguinsInRange, Penguin);
        if(PenguinsInRange.Count > 0) {
            if (!ReactionWait) {
                Reaction = Random.Range(0f, 1f);
                ReactionWait = true;
            }
            else {
                Reaction -= Time.deltaTime;
                if(Reaction < 0) {
                    // The first penguin in the list filled by FindRange is the one aimed at.
                    Vector3 dir = (PenguinsInRange[0].transform.position - transform.position).normalized;
                    // The ray starts half a unit up, at the height Follow looks at.
                    RaycastHit[] hits = Physics.RaycastAll(transform.position + Vector3.up * 0.5f, dir, 5f);
                    // Attack ends false only if the ray meets a border hexagon and no human
                    // penguin. A human hit anywhere along the ray sets it true and stops the loop,
                    // so the order of the hits does not matter.
                    bool attack = true;

                    for (int i = 0; i < hits.Length; i++) {
                        Hexagon hex = hits[i].collider.GetComponent<Hexagon>();
                        if(hex != null && hex.IsBorder) {
                            attack = false;
                        }
                        Penguin p = hits[i].collider.GetComponent<Penguin>();
                        if (p != null && p.IsHuman) {
                            attack = true;
                            break;
                        }
                    }
                    if (attack) {
                        // This overrides the direction Walk wrote earlier in the same frame.
                        Penguin.InputSlide = true;
                        Penguin.Input = dir;
                    }
                }
            }
        }
        else {
            ReactionWait = false;
        }
    }

    private void Walk() {
        // A new target is picked when there is none or when the penguin is within 0.3 units of it.
        if(Target == null || Vector3.Distance(Target.transform.position, transform.position) < 0.3f) {
            FindNewTarget();
        }
        Penguin.Input = Target.transform.position - transform.position;
        // The unit vector is halved. For example, an offset of (3, 0, 4) becomes (0.3, 0, 0.4).
        Penguin.Input = Penguin.Input.normalized / 2f;
    }

    private void FindNewTarget() {
        Target = Penguin.Field.RandomHexagon(true);
    }
}
