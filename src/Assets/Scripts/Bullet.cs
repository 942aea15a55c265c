/*
 * Moves an object straight along a set direction and deactivates it once it is older than 0.8
 * seconds or touches an enemy-layer collider. OnEnable resets the age, so a deactivated bullet can
 * be reused with a full lifetime.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{
    const float m_lifeTime = 0.8f;
    const float m_limitDistance = 10.0f;

    [SerializeField]
    private float m_speed;
    private float m_deltaTime;
    public Vector3 StartPos
    {
        set
        {
            gameObject.transform.position = value;
        }
    }

    private Vector3 m_direction = new Vector3();
    public Vector3 Direction
    {
        set { m_direction = value; }
    }

    void Destroy()
    {
        gameObject.SetActiveRecursively(false);
    }

    private void Update()
    {
        // Distance per second is speed times the direction's length, so a unit direction makes
        // m_speed mean units per second.
        gameObject.transform.position += m_direction * (Time.deltaTime * m_speed);
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the age grows in seconds
        // at the physics rate.
        m_deltaTime += Time.deltaTime;
        if (m_deltaTime > m_lifeTime)
        {
            Destroy();
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        switch (col.gameObject.layer)
        {
            default:
                break;
            case (int)GameLayer.Enemy:
              {
                  Destroy();
              }
              break;
        }
    }

    private void OnEnable()
    {
        m_deltaTime = 0.0f;
    }
};
