using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A penguin on the floes: walks along Input while grounded, slides on InputSlide, knocks away a
/// rival it slides into and dies below the water line. The human reads its own keys; an
/// EnemyController writes the inputs of the others.
/// </summary>
public class Penguin : MonoBehaviour {
    public enum State {
        GROUNDED,
        SLIDING,
        FLYING,
        DEAD
    };

    public float WalkSpeed = 3f;
    public float SlideSpeed = 8f;
    public float SlideTime = 0.3f;
    public float SlideCooldown = 1f;
    public float KnockRange = 0.8f;
    public float KnockSpeed = 5f;
    public float KnockUp = 3f;

    [HideInInspector]
    public State CurrentState;
    [HideInInspector]
    public Hexagon CurrentField;
    [HideInInspector]
    public Vector3 Input;
    [HideInInspector]
    public bool InputSlide;
    [HideInInspector]
    public Rigidbody Rigidbody;
    [HideInInspector]
    public Field Field;
    [HideInInspector]
    public bool IsHuman;

    protected GameManager GameManager;
    protected Follow Follow;
    // The last direction moved in; a slide with no Input goes this way.
    protected Vector3 Heading = new Vector3(0, 0, 1);
    // Counts down from the start of a slide through its cooldown.
    protected float SlideTimer;
    protected List<Penguin> PenguinsInRange = new List<Penguin>();

    public bool IsSliding {
        get { return CurrentState == State.SLIDING; }
    }

    public bool IsSlideFreese {
        get { return SlideTimer > 0; }
    }

    private void Awake() {
        Rigidbody = GetComponent<Rigidbody>();
        Field = FindObjectOfType<Field>();
        GameManager = FindObjectOfType<GameManager>();
        Follow = FindObjectOfType<Follow>();
    }

    private void Start() {
        // IsHuman is set after Instantiate, so the human is told apart here and not in Awake.
        if (IsHuman) {
            Follow.Target = gameObject;
            Destroy(GetComponent<EnemyController>());
        }
    }

    private void Update() {
        if (!IsHuman) {
            return;
        }
        // w goes away from the camera, which keeps circling, and d to its right.
        Vector3 forward = transform.position - Follow.transform.position;
        forward.y = 0;
        forward.Normalize();
        Vector3 right = Quaternion.AngleAxis(90f, Vector3.up) * forward;
        Input = Vector3.zero;
        if (UnityEngine.Input.GetKey("w")) {
            Input += forward;
        }
        if (UnityEngine.Input.GetKey("s")) {
            Input -= forward;
        }
        if (UnityEngine.Input.GetKey("d")) {
            Input += right;
        }
        if (UnityEngine.Input.GetKey("a")) {
            Input -= right;
        }
        Input.Normalize();
        InputSlide = UnityEngine.Input.GetKeyDown("space");
    }

    private void FixedUpdate() {
        if (CurrentState == State.DEAD) {
            return;
        }
        if (transform.position.y < 0) {
            Die();
            return;
        }
        SlideTimer -= Time.fixedDeltaTime;
        FindField();
        if (CurrentState == State.SLIDING) {
            Slide();
        }
        else if (CurrentState == State.GROUNDED) {
            if (Input.magnitude > 0) {
                Heading = Input.normalized;
            }
            if (InputSlide && !IsSlideFreese) {
                CurrentState = State.SLIDING;
                SlideTimer = SlideTime + SlideCooldown;
                Slide();
            }
            else {
                Move(Input * WalkSpeed);
            }
        }
    }

    /// <summary>
    /// CurrentField is the non-trigger floe right under the feet. A penguin that is not sliding
    /// nor still rising is grounded on it; one with no floe under it flies.
    /// </summary>
    private void FindField() {
        CurrentField = null;
        foreach (RaycastHit hit in Physics.RaycastAll(transform.position + Vector3.up * 0.1f, Vector3.down, 0.2f)) {
            Hexagon hex = hit.collider.GetComponent<Hexagon>();
            if (hex != null && !hit.collider.isTrigger) {
                CurrentField = hex;
            }
        }
        if (CurrentField != null && CurrentState != State.SLIDING && Rigidbody.velocity.y <= 0) {
            CurrentState = State.GROUNDED;
        }
        else if (CurrentField == null && CurrentState == State.GROUNDED) {
            CurrentState = State.FLYING;
        }
    }

    private void Slide() {
        if (SlideTimer <= SlideCooldown) {
            EndSlide();
            return;
        }
        Move(Heading * SlideSpeed);
        GameManager.Penguins.FindRange(transform.position, KnockRange, ref PenguinsInRange, this);
        if (PenguinsInRange.Count > 0) {
            Knock(PenguinsInRange[0]);
            EndSlide();
        }
    }

    private void EndSlide() {
        CurrentState = CurrentField != null ? State.GROUNDED : State.FLYING;
    }

    /// <summary>
    /// Sends the rival away along the slide and up into the air. The camera shakes where the human
    /// takes part: hard when it is hit, soft when it hits.
    /// </summary>
    private void Knock(Penguin rival) {
        rival.Rigidbody.velocity = Heading * KnockSpeed + Vector3.up * KnockUp;
        rival.CurrentState = State.FLYING;
        if (rival.IsHuman || IsHuman) {
            Follow.ShakeIt(rival.IsHuman);
        }
    }

    private void Move(Vector3 velocity) {
        // Gravity keeps its hold: only the move along the ice is set.
        velocity.y = Rigidbody.velocity.y;
        Rigidbody.velocity = velocity;
    }

    private void Die() {
        CurrentState = State.DEAD;
        CurrentField = null;
        GameManager.PenguinDied(this);
    }
}
