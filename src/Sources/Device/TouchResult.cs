/*
 * Holds the state of one touch or click gesture: positions, the touchables where it began and
 * ended, and whether dragging has started; Reset ends the gesture.
 */
using UnityEngine;

public class TouchResult
{	
	public int              m_fingerId          = -1;
    public Vector3          m_beginPos          = Vector3.zero;
    
	public Vector3			m_currentPos		= Vector3.zero;
	public Vector3          m_previousPos       = Vector3.zero;
    public Vector3			m_deltaPos			= Vector3.zero;
	public Touchable		m_beganTouchable	= null;
	public Touchable		m_endedTouchable	= null;
	
	public bool				m_isDragStart       = false;
    
    public GameObject       m_vehicle           = null;
	
	public TouchResult() {}
	
	public void
	Reset()
	{
		m_fingerId			= -1;
		m_currentPos		= Vector3.zero;
		m_deltaPos			= Vector3.zero;
		m_beganTouchable	= null;
		m_endedTouchable	= null;
		m_isDragStart       = false;

        // Reset destroys any attached vehicle object; m_beginPos and m_previousPos are kept.
        if ( null != m_vehicle ) {
            GameObject.Destroy(m_vehicle);
        }
	}
}
