/*
 * Turns touch and drag events received through the TouchableUI overrides into SendMessage calls,
 * by method name, on components set up per event. ReactionType chooses whether the main action
 * fires on press, on release over the same button, or on each move. Drag handling in TouchEnd
 * picks drag-in, drag-out or cancel from which touchables the touch began and ended on.
 * ReactionParameter carries the sender (owner, set in Start), a drop partner (to) and a move
 * delta, and when it counts as empty the message goes without it. m_buttonState, set by the touch
 * handlers, decides whether the base Update runs.
 */
using UnityEngine;

/// <summary>
/// Payload sent with button messages; each button keeps one instance in m_parameter and reuses and
/// mutates it across events instead of making a new one per event.
/// </summary>
public class ReactionParameter
{
	public Button	owner;
	public Button	to;
	public object	parameter1;
	public Vector3	delta   = Vector3.zero;
	
	/// <summary>
	/// True only when parameter1 is null and delta is zero; owner and to are ignored, so a
	/// parameter holding just those two still counts as empty and is not sent as an argument.
	/// </summary>
	public bool IsEmpty
	{
		get
		{
			if( null == parameter1&& Vector3.zero == delta)
			{
				return true;
			}
			
			return false;
		}
	}
}


public class Button : TouchableUI
{
	
	public DragType		m_dragType        = default(DragType);
	public ReactionType	m_reactionType    = default(ReactionType);
	/// <summary>
	/// Played through SoundManager after DoAction sends its message; an empty string plays nothing.
	/// </summary>
	public string 		m_sound			  = string.Empty;
	public string		m_openingSound;
	public string 		m_dragInSound	  = string.Empty;
	public string 		m_dragOutSound	  = string.Empty;
	public string		m_action;
	public Component	m_target;
	/// <summary>
	/// Shared payload passed to DoAction, the drag actions and DblTouch; Start sets its owner,
	/// TouchMove its delta and DragOut its to.
	/// </summary>
	public ReactionParameter m_parameter  = new ReactionParameter();
	public int m_custumIndex = -1;
	/// <summary>
	/// String argument that DoAction sends only when the parameter is empty; an empty string means
	/// no argument at all.
	/// </summary>
	public string         m_actionParameter  = string.Empty;
	
	public string		m_dragStartAction;
	/// <summary>
	/// Sent to m_dragStartTarget by DoDragCancelAction.
	/// </summary>
	public string		m_dragCancelAction;
	public Component 	m_dragStartTarget;
	
	public string		m_dragInAction;
	public Component 	m_dragInTarget;
	
	public string		m_dragOutAction;
	public Component 	m_dragOutTarget;
	
	public string		m_dragMoveAction;
	public Component 	m_dragMoveTarget;
	
	public string		m_dblTouchAction;
	public Component	m_dblTouchTarget;
	
	/// <summary>
	/// When true, Start writes m_defaultColor into the image mesh at once.
	/// </summary>
	public bool			m_isUseDefaultColorAtStart = false;
	
	[SerializeField]
	private KeyCode	      m_modifier	= KeyCode.None;
	
	[SerializeField]
	private KeyCode		  m_keyCode		= KeyCode.None;
	
	/// <summary>
	/// None while idle, Down after a press, Moved after a move; Update calls the base Update only
	/// in None.
	/// </summary>
	protected ButtonState m_buttonState = ButtonState.None;
	
	public KeyCode KeyCode
	{
		set
		{
			m_keyCode = value;
		}
		
		get
		{
			return m_keyCode;
		}
	}
	
	public KeyCode Modifier
	{
		set
		{
			m_modifier = value;
		}
		
		get
		{
			return m_modifier;
		}
	}
	
	public string Action
	{
		set
		{
			m_action = value;	
		}
		
		get
		{
			return m_action;
		}
	}
	
	public Component Target
	{
		set
		{
			m_target = value;	
		}
		
		get
		{
			return m_target;
		}
	}
	
	public string DragStartAction
	{
		set
		{
			m_dragStartAction = value;
		}
		
		get
		{
			return m_dragStartAction;
		}
	}
	
	public string DragCancelAction
	{
		set
		{
			m_dragCancelAction = value;
		}
		
		get
		{
			return m_dragCancelAction;
		}
	}

	public Component DragStartTarget
	{
		set
		{
			m_dragStartTarget = value;
		}
		
		get
		{
			return m_dragStartTarget;
		}
	}
	
	public string DragInAction
	{
		set
		{
			m_dragInAction = value;
		}
		
		get
		{
			return m_dragInAction;
		}
	}
	
	public Component DragInTarget
	{
		set
		{
			m_dragInTarget = value;
		}
		
		get
		{
			return m_dragInTarget;
		}
	}
	
	public string DragOutAction
	{
		set
		{
			m_dragOutAction = value;
		}
		
		get
		{
			return m_dragOutAction;
		}
	}
	
	public Component DragOutTarget
	{
		set
		{
			m_dragOutTarget = value;
		}
		
		get
		{
			return m_dragOutTarget;
		}
	}
	
	public string DblTouchAction
	{
		set
		{
			m_dblTouchAction = value;	
		}
		
		get
		{
			return m_dblTouchAction;
		}
	}
	
	public Component DblTouchTarget
	{
		set
		{
			m_dblTouchTarget = value;	
		}
		
		get
		{
			return m_dblTouchTarget;
		}
	}
	
	public ReactionType ReactionType
	{
		set
		{
			m_reactionType = value;
		}
		
		get
		{
			return m_reactionType;
		}
	}
	
	public ReactionParameter Parameter
	{
		set
		{
			m_parameter = value;	
		}
		
		get
		{
			return m_parameter;
		}
	}
	
	public string ActionParameter
	{
		set
		{
			m_actionParameter = value;
		}
		
		get
		{
			return m_actionParameter;
		}
	}
	
	public Color DefaultColor
	{
		get
		{
			return m_defaultColor;
		}
	}
	
	/// <summary>
	/// Sends m_action to m_target and then plays m_sound; nothing happens, not even the sound, when
	/// there is no target or the action is the literal string "None". With an empty parameter the
	/// message carries m_actionParameter if that is non-empty, otherwise no argument; a non-empty
	/// parameter is sent itself, and m_actionParameter is then not delivered.
	/// </summary>
	public void DoAction(ReactionParameter parameter)
	{
		if(null == m_target)
		{
			return ;
		}
		
		if( "None" == m_action)
		{
			return ;
		}
		
		if(parameter.IsEmpty)
		{
			if( 0 == m_actionParameter.Length)
			{
				m_target.SendMessage(m_action, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				m_target.SendMessage(m_action, m_actionParameter, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			m_target.SendMessage(m_action, parameter, SendMessageOptions.DontRequireReceiver);
		}
		
		if(0 != m_sound.Length)
		{
			SoundManager.Instance.PlaySound(m_sound);
		}
	}
	
	/// <summary>
	/// Same checks and empty-parameter rule as DoAction, but with no string-argument fallback and
	/// no sound.
	/// </summary>
	public void DoDragStartAction(ReactionParameter parameter)
	{
		if(null == m_dragStartTarget)
		{
			return ;
		}
		
		if( "None" == m_dragStartAction)
		{
			return ;
		}
		
		if(parameter.IsEmpty)
		{
			m_dragStartTarget.SendMessage(m_dragStartAction, SendMessageOptions.DontRequireReceiver );
		}
		else
		{
			m_dragStartTarget.SendMessage(m_dragStartAction, parameter, SendMessageOptions.DontRequireReceiver);
		}
	}
	

	/// <summary>
	/// Uses the drag-start target with the cancel action name, so both drag-start and cancel
	/// messages reach the same component.
	/// </summary>
	public void DoDragCancelAction(ReactionParameter parameter)
	{	
		if(null == m_dragStartTarget)
		{
			return ;
		}
		
		if( "None" == m_dragCancelAction)
		{
			return ;
		}
		
		if(parameter.IsEmpty)
		{
			m_dragStartTarget.SendMessage(m_dragCancelAction, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			m_dragStartTarget.SendMessage(m_dragCancelAction, parameter, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Reached from DragIn on the drop target; the parameter it gets is the dragged button's own,
	/// with to already set to the drop target.
	/// </summary>
	public void DoDragInAction(ReactionParameter parameter)
	{
		if(null == m_dragInTarget)
		{
			return ;
		}
		
		if( "None" == m_dragInAction)
		{
			return ;
		}
		
		if(parameter.IsEmpty)
		{
			m_dragInTarget.SendMessage(m_dragInAction, SendMessageOptions.DontRequireReceiver );
		}
		else
		{
			m_dragInTarget.SendMessage(m_dragInAction, parameter, SendMessageOptions.DontRequireReceiver);
		}
		
		if(0 != m_dragInSound.Length)
		{
		}
	}

	
	/// <summary>
	/// Sends the drag-out action to m_dragOutTarget with the same empty-parameter rule as the other
	/// drag actions.
	/// </summary>
	public void DoDragOutAction(ReactionParameter parameter)
	{
		if(null == m_dragOutTarget)
		{
			return ;
		}
		
		if( "None" == m_dragOutAction)
		{
			return ;
		}
		
		if(parameter.IsEmpty)
		{
			m_dragOutTarget.SendMessage(m_dragOutAction, SendMessageOptions.DontRequireReceiver );
		}
		else
		{
			m_dragOutTarget.SendMessage(m_dragOutAction, parameter, SendMessageOptions.DontRequireReceiver);
		}
		
		if(0 != m_dragOutAction.Length)
		{
		}
	}

	/// <summary>
	/// Switches to the pressed color and marks the state Down, which stops the base Update until
	/// TouchEnd; ButtonDown buttons fire their action here.
	/// </summary>
	public override void TouchBegin(TouchResult touchResult)
	{
		m_touchableImage.SetColor(m_pressedColor);
		
		m_buttonState = ButtonState.Down;
		
		if(ReactionType.ButtonDown == m_reactionType)
		{
			DoAction(m_parameter);
		}
	}
	
	/// <summary>
	/// Restores the default color and state None. For ButtonUp buttons it fires only when the touch
	/// both began and ended on this button, so releasing elsewhere cancels the tap.
	/// </summary>
	public override void TouchEnd(TouchResult touchResult)
	{
		m_touchableImage.SetColor(m_defaultColor);
		
		m_buttonState = ButtonState.None;
		
		if( ReactionType.ButtonUp == m_reactionType)
		{
			if(touchResult.m_beganTouchable.Equals(this))
			{
				if(touchResult.m_endedTouchable == touchResult.m_beganTouchable)
				{
					DoAction(m_parameter);
				}
			}
		}
		
		// Drag handling runs only when the DragOut option flag is set and the touch became a drag.
		if((Option & TouchableOption.DragOut)!= 0 && 
			touchResult.m_isDragStart == true)
		{
			// SameObject drags never reach drag-in, drag-out or cancel: a drag released on the
			// button itself sends a horizontal distance, and one released elsewhere does nothing.
			if(DragType.SameObject == m_dragType )
			{
				if(touchResult.m_beganTouchable == touchResult.m_endedTouchable)
				{
					DragOutSameObject(touchResult);
				}
				
				return;
			}
			
			// The drop target's DragIn runs before this button's DragOut, so the target's handler
			// already sees this button's parameter with to pointing at the target.
			if(null != touchResult.m_endedTouchable && touchResult.m_beganTouchable != touchResult.m_endedTouchable)
			{
				touchResult.m_endedTouchable.DragIn( touchResult );
			}
			
			// Release on another touchable or on none (ended is null) counts as drag-out; release
			// on this button cancels the drag.
			if(touchResult.m_beganTouchable != touchResult.m_endedTouchable)
			{
				DragOut(touchResult);
			}
			else if(touchResult.m_beganTouchable == touchResult.m_endedTouchable)
			{
				DragCancel(touchResult);
			}
		}
	}
	

	/// <summary>
	/// For ButtonMove buttons, stores the frame's move delta in the shared parameter, which makes
	/// it non-empty, and fires the action. Delta is not cleared afterwards, so later actions sent
	/// with m_parameter carry the last delta.
	/// </summary>
	public override void TouchMove(TouchResult touchResult)
	{
		m_buttonState = ButtonState.Moved;
		
		if(ReactionType.ButtonMove == m_reactionType)
		{
			m_parameter.delta = touchResult.m_deltaPos;
			DoAction(m_parameter);
		}
	}
	
	public override void TouchDropDown(TouchResult touchResult)
	{
		
	}

	/// <summary>
	/// With the DragStart option, clones the game object holding m_image as a translucent gray copy
	/// (0.7 for each channel and alpha) at this button's position, fires the drag-start action,
	/// then attaches ChaseMouseCursor so the copy follows touchResult; the copy is stored in
	/// touchResult.m_vehicle.
	/// </summary>
	public override void DragStart(TouchResult touchResult)
	{
		if( TouchableOption.DragStart == (m_option & TouchableOption.DragStart))
		{
			GameObject obj = Instantiate(m_image.gameObject) as GameObject;
			
			Image image = obj.GetComponent<Image>();
			image.SetColor(new Color(0.7f, 0.7f, 0.7f, 0.7f));
			
			obj.transform.parent = null;
			obj.transform.position = gameObject.transform.position;
			obj.transform.rotation = Quaternion.identity;
			
			DoDragStartAction(m_parameter);
			
			ChaseMouseCursor component = obj.AddComponent<ChaseMouseCursor>();
			component.TouchResult = touchResult;
			
			touchResult.m_vehicle = obj;
		}
	}

	/// <summary>
	/// Runs the cancel action only with the DragStart option, the same flag that DragStart checks.
	/// </summary>
	public override void DragCancel(TouchResult touchResult)
	{
		if(TouchableOption.DragStart == (m_option & TouchableOption.DragStart))
		{
			DoDragCancelAction(m_parameter);
		}
	}
	
	/// <summary>
	/// Called on the button the drag was dropped on. It takes the parameter of the button where the
	/// drag began, sets its to field to this button and sends this button's drag-in action with it;
	/// that field stays set on the source button afterwards. Nothing happens if the drag began on a
	/// touchable that is not a Button.
	/// </summary>
	public override void DragIn(TouchResult touchResult)
	{
		if(TouchableOption.DragIn == (m_option & TouchableOption.DragIn))
		{
			Button to = touchResult.m_beganTouchable as Button;
			
			if(null != to)
			{
				ReactionParameter parameter = to.Parameter;
				parameter.to = this;
				
				DoDragInAction(parameter);
			}

			
		}
	}
	
	/// <summary>
	/// Records the drop target in m_parameter.to when it is a Button and sends the drag-out action
	/// in any case; when dropped on nothing, to keeps whatever it held before.
	/// </summary>
	public override void DragOut(TouchResult touchResult)
	{
		if(null != touchResult.m_endedTouchable)
		{
			Button to = touchResult.m_endedTouchable as Button;
			
			if(null != to)
			{
				m_parameter.to = to;
			}
		}
		
		DoDragOutAction(m_parameter);
	}
	
	/// <summary>
	/// Double touch follows the DoAction pattern with its own target and action, but without the
	/// string argument or the sound.
	/// </summary>
	public override void DblTouch(TouchResult touchResult)
	{
		if(null == m_dblTouchTarget)
		{
			return ;
		}
		
		if( "None" == m_dblTouchAction)
		{
			return ;
		}
		
		if(m_parameter.IsEmpty)
		{
			m_dblTouchTarget.SendMessage(m_dblTouchAction, SendMessageOptions.DontRequireReceiver );
		}
		else
		{
			m_dblTouchTarget.SendMessage(m_dblTouchAction, m_parameter, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Sets owner after base.Start so every message sent with m_parameter identifies this button.
	/// </summary>
	public override void Start()
	{
		base.Start();
		
		if(true == m_isUseDefaultColorAtStart)
		{
			m_touchableImage.SetColor(m_defaultColor);
			m_touchableImage.UpdateColor();
		}
		
		m_parameter.owner = this;
	}
	
	/// <summary>
	/// While the button is pressed or moved the base Update is skipped; TouchEnd returns the state
	/// to None.
	/// </summary>
	public override void Update()
	{
		if(ButtonState.None == m_buttonState)
		{
			base.Update();
		}
	}
	
	/// <summary>
	/// With the DragMove option and a drag axis chosen, sends the frame's movement as previous
	/// minus current, so moving right from x 100 to x 110 sends -10. A drag type other than
	/// Horizontality or Verticality sends 0, and nothing is sent when the position did not change.
	/// </summary>
	public override void DragMove (TouchResult touchResult)
	{
		if(TouchableOption.DragMove == (m_option & TouchableOption.DragMove))
		{
			if(touchResult.m_previousPos == touchResult.m_currentPos)
			{
				return;
			}
			
			if(DragType.None == m_dragType)
			{
				return;
			}
			
			float delta = 0.0f;
			
			if(DragType.Horizontality == m_dragType)
			{
				delta = touchResult.m_previousPos.x - touchResult.m_currentPos.x; 
			}
			
			if(DragType.Verticality == m_dragType)
			{
				delta = touchResult.m_previousPos.y - touchResult.m_currentPos.y; 
			}
				
			m_dragMoveTarget.SendMessage(m_dragMoveAction, delta , SendMessageOptions.DontRequireReceiver );
		}
	}
	
	/// <summary>
	/// Sends the total horizontal distance from the touch start as begin minus current: beginning
	/// at x 100 and releasing at x 60 sends 40. It always uses x, whatever m_dragType is, and sends
	/// nothing when the end point equals the start.
	/// </summary>
	private void DragOutSameObject(TouchResult touchResult)
	{
		if(touchResult.m_beginPos == touchResult.m_currentPos)
		{
			return;
		}
		
		float delta = touchResult.m_beginPos.x - touchResult.m_currentPos.x;
		m_dragOutTarget.SendMessage(m_dragOutAction, delta , SendMessageOptions.DontRequireReceiver );
	}
	
	/// <summary>
	///  色を変更する
	/// </summary>
	public void UpdateColor(Color color)
	{
		// Writes the new color into the mesh straight away instead of waiting for a later color
		// update.
		m_touchableImage.SetColor(color);
		m_touchableImage.UpdateColor();
	}
	
	/// <summary>
	/// Fires the main action with this button's parameter, as a tap would, but without any color or
	/// state change.
	/// </summary>
	public void FadeEnd()
	{
		DoAction(m_parameter);
	}
	
}
