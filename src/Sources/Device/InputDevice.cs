/*
 * Base input component recording the device type that each subclass passes to its base
 * constructor.
 */
using UnityEngine;

public class InputDevice : MonoBehaviour
{
	public InputDeviceType m_deviceType;
	
	public InputDevice( InputDeviceType type )
	{
		m_deviceType = type;
	}
}
