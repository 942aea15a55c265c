/*
 * Makes a companion turn toward a target transform and walk after it, mirroring its Idle, Walk and
 * Emotion states into the required StateManager. Each frame it does one of three things: waits for
 * an emotion clip to finish, stops when close enough, or turns by a fixed step toward the target
 * and moves along its new facing.
 */
using UnityEngine;

[RequireComponent(typeof(StateManager))]
public class Pet : MonoBehaviour {

    [SerializeField]
    private float m_speed = 0.4f;     // 速度.
    [SerializeField]
    private Transform m_targetTrnasform;

    /// <summary>
    /// Walking stops once the target is within this distance. IsMove uses a larger 4.0 to restart,
    /// so the pet does not flicker between Idle and Walk near the edge.
    /// </summary>
    private const float m_targetDistance = 2.0f;

    private StateManager m_unitStateManager;
    private Vector3 m_sightLine = new Vector3();
    private Vector3 m_tempVector = new Vector3();
    private float m_rotationAngle = 2.0f;

    private UnitState m_unitState = UnitState.Idle;

    public Transform TargetTransform
    {
        set { m_targetTrnasform = value; }
    }

    // Use this for initialization
    void Awake()
    {
        m_tempVector.Normalize();           // 初期化.
        m_sightLine = transform.forward;
    }

    void Start()
    {
        m_unitStateManager = GetComponent<StateManager>();
    }

    // Update is called once per frame
    void Update()
    {
        //なにかの動作中はなにもしない
        if (m_unitState == UnitState.Emotion)
        {
            // Stays in Emotion until the legacy animation finishes, then drops to Idle.
            if (!animation.isPlaying)
            {
                UnitStateChange(UnitState.Idle);
            }
            return;
        }

        if(!IsMove())
        {
            // Called every frame while stopped; StateManager.ChangeState ignores a repeat of the
            // same state.
            UnitStateChange(UnitState.Idle);
            return;
        }


        if (m_unitState != UnitState.Walk)
            UnitStateChange(UnitState.Walk);

        // 移動目標へのベクトル.
        Vector3 player_line = m_targetTrnasform.position - transform.position;
        player_line.Normalize();

        // going to raad to target.
        float rangle = GlobalFunction.Instance.ContAngle(transform.forward, player_line);

        // rangle is handled as 0–360 degrees. Within m_rotationAngle of 0 or 360 counts as facing
        // the target, below 180 turns by +2 degrees, and anything else turns by −2. For example,
        // 90 turns +2, 359 turns 0 and 270 turns −2.
        if (m_rotationAngle > rangle)
        {
            rangle = 0.0f;
        }
        else if (360.0f - m_rotationAngle < rangle)
        {
            rangle = 0.0f;
        }
        else
        if (180.0f > rangle)
        {
            rangle = m_rotationAngle;
        }
        else
        {
            rangle = -m_rotationAngle;
        }

        // t refers to the same Transform, so the rotation applies to the pet itself before it
        // moves along the new forward at m_speed units per second.
        Transform t = transform;
        t.Rotate(transform.up, rangle);
        m_sightLine = t.forward;
        transform.position += m_sightLine * m_speed * Time.deltaTime;

    }

    //立ち止まっているか判定する
    private bool IsMove()
    {
        if (null == m_targetTrnasform)
            return false;

        // Example: a pet walking at distance 3 keeps moving, but an idle pet at distance 3 stays
        // put until the target is beyond 4.
        if (m_unitState == UnitState.Walk)
        {
            if (m_targetDistance < Vector3.Distance(transform.position, m_targetTrnasform.position))
                return true;
        }
        else if (m_unitState == UnitState.Idle)
        {
            if (4.0f < Vector3.Distance(transform.position, m_targetTrnasform.position))
                return true;
        }
        
        return false;
    }


    private void SetEmotion()
    {
        // Returns early so a running emotion clip is not restarted.
        if (m_unitState == UnitState.Emotion)
            return;

        UnitStateChange(UnitState.Emotion);
        animation.Play(UnitEmotion.Instance.EmotionName(EmotionKind.Pet));

    }

    //UnitStateを変更する。
    private void UnitStateChange(UnitState value)
    {
        m_unitState = value;
        m_unitStateManager.ChangeState(value);

    }
}
