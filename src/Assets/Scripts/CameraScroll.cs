/*
 * Places the camera each frame at a goal point, which is the target's position plus an offset, or
 * TargetPosition when no target is set. The goal is then pushed back so the view stays inside a
 * box collider's X and Z extent. The move is instant. SetTargetAtOnce swaps the target and snaps
 * the camera straight away instead of waiting for Update.
 */
using UnityEngine;

public class CameraScroll : MonoBehaviour 
{
    Transform m_target = null;

    [SerializeField]
    BoxCollider cameraBounds;

    [SerializeField]
    private Vector3 m_offset = Vector3.zero;

    [SerializeField]
    private Vector3 targetPosition = Vector3.zero;


    public Transform Target
    {
        get
        {
            return m_target;
        }
        set
        {
            m_target = value;
        }
    }

    public Vector3 TargetPosition
    {
        get
        {
            return targetPosition;
        }
        set
        {
            targetPosition = value;
        }
    }

    public BoxCollider Bounds
    {
        get 
        {
          return cameraBounds;     
        }
        set
        {
            cameraBounds = value;
        }
    }

    //NPCが死んだ際に、自動でターゲットを切り替える時に使用。
    //次のターゲットに、一瞬でカメラを移動させるもの
    public void SetTargetAtOnce(Transform target)
    {
        Target = target;

        //目標と転移の同期をとる。
        transform.position = GetGoalPosition();
    }

    Vector3 GetGoalPosition()
    {
        Vector3 retValue = Vector3.zero;

        if (null == m_target)
        {
            retValue = targetPosition;
        }
        else
        {
            retValue = m_target.position + m_offset;
        }

        if (null != cameraBounds)
        {
            // ViewportToWorldPoint reads the camera's current transform, so the camera is moved to
            // the goal temporarily and restored below.
            Vector3 saveCameraPosition = transform.position;
            //カメラの移動先をターゲット位置にする。
            transform.position = retValue;

            //移動先からカメラ矩形を計算
            Vector3 max = camera.ViewportToWorldPoint(new Vector3(1, 1, 1));
            Vector3 min = camera.ViewportToWorldPoint(new Vector3(0, 0, 0));

            // Each term is the overhang on one side, clamped to one sign. If the bounds' max.x is
            // 50 and the view's right edge lands at 53, negativePX is -3 and the goal moves 3 to
            // the left.
            float negativePX = Mathf.Min(0, cameraBounds.bounds.max.x - max.x);
            float positivePX = Mathf.Max(0, cameraBounds.bounds.min.x - min.x);
            float negativePZ = Mathf.Min(0, cameraBounds.bounds.max.z - max.z);
            float positivePZ = Mathf.Max(0, cameraBounds.bounds.min.z - min.z);


            //ずらし終わったら、カメラ位置変更前の位置に戻しておく
            transform.position = saveCameraPosition;

            //ステージの矩形から外れている分カメラの位置をずらしてやる
            retValue.x += (positivePX + negativePX);
            // When the view is wider than the bounds, both sides overhang and their shifts are
            // summed.
            retValue.z += (positivePZ + negativePZ);
        }

        return retValue;
    }



    // Use this for initialization
    void Start() 
    {
        // With no target, the camera holds the position it was placed at in the scene until
        // TargetPosition is changed.
        targetPosition = transform.position;
    }
    
    // Update is called once per frame
    void Update()
    {
        transform.position = GetGoalPosition();
    }
};
