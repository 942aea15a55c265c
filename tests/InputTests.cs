/*
 * Drives the game's input components with touches, mouse, keys and axes set through UnityHost,
 * advancing one 60th of a second per step. Receiver turns each callback that buttons and
 * VirtualInput make on it into a string, and the tests compare that list with the expected order.
 * At and Feed turn a control's name into a touch point, so a finger can be aimed at it. The cases
 * cover button reactions and drags, mouse and keyboard devices on the default Android platform and
 * when enabled, keyboard steering of the play joystick with camera bounds, and VirtualInput's
 * state changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// notes what the controls and the virtual input send it
public class Receiver : MonoBehaviour
{
	public List<string> Got = new List<string>();
	/// <summary>
	/// An entry holds the kind and the owner's name. It adds '&gt;' and the other button's name
	/// only when p.to is set, and the x delta only when it is nonzero. For example, C moved 20
	/// gives "act C 20".
	/// </summary>
	void Note(string what, ReactionParameter p) { Got.Add(what + " " + p.owner.name + (p.to ? ">" + p.to.name : "") + (0f == p.delta.x ? "" : " " + p.delta.x)); }
	/// <summary>
	/// These method names are the strings Make sets on each button, such as Action = "Act" and
	/// DragStartAction = "Lift". Each reaction therefore lands on the method of that name.
	/// </summary>
	void Act(ReactionParameter p) { Note("act", p); }
	void Lift(ReactionParameter p) { Note("start", p); }
	void Cancel(ReactionParameter p) { Note("cancel", p); }
	void In(ReactionParameter p) { Note("in", p); }
	void Out(ReactionParameter p) { Note("out", p); }
	void Twice(ReactionParameter p) { Note("twice", p); }
	/// <summary>
	/// The three VirtualInput handlers share one format: state type, button state, then value. For
	/// example, LeftArrow held gives "Horizontal Pressed -1".
	/// </summary>
	void Horizontal(VirtualInputState s) { Got.Add(s.type + " " + s.btnState + " " + s.value); }
	void Vertical(VirtualInputState s) { Horizontal(s); }
	void Attack(VirtualInputState s) { Horizontal(s); }
	/// <summary>
	/// MenuTests sets Ended by reflection as a FadeOut's end action.
	/// </summary>
	void Ended() { Got.Add("ended"); }
}

public class InputTests
{
	/// <summary>
	/// Each Feed or Click advances the game by this one frame.
	/// </summary>
	const float Frame = 1f / 60f;

	// a control's centre on the screen, moved by dx
	static Vector2 At(string name, float dx = 0f)
	{
		// The rect is in world units. Subtracting the UI camera's position gives the point the
		// touches use. dx shifts only x.
		Rect rect = MenuTests.Find<TouchableUI>(name).TouchableImage.GetRectInWorld();
		Vector3 camera = GameObject.Find("UI Camera").transform.position;
		return new Vector2(rect.xMin + rect.width / 2f - camera.x + dx, rect.yMin + rect.height / 2f - camera.y);
	}

	static void Feed(string name, float dx, TouchPhase phase, params Touch[] more)
	{
		// Finger 0 is added after any extra touches, so one frame can carry two fingers for the
		// double touch. The touches are taken up by the step that follows.
		UnityHost.SetTouches(new List<Touch>(more) { new Touch(0, At(name, dx), phase) }.ToArray());
		UnityHost.Step(Frame);
	}

	static void Make(string name, float x, ReactionType reaction, TouchableOption option, Receiver receiver)
	{
		// Makes a 100 by 100 button at x, with every action string and target aimed at the
		// receiver. Every reaction the button gives therefore ends up in receiver.Got.
		GameObject go = new GameObject(name);
		Button button = go.AddComponent<Button>();
		button.ImageObject = new GameObject("Image");
		button.ImageObject.transform.parent = go.transform;
		button.ImageObject.AddComponent<Image>().Rect = new Rect(0f, 0f, 100f, 100f);
		go.transform.position = new Vector3(x, 0f, -30f);
		button.ReactionType = reaction;
		button.Option = option;
		button.Action = "Act";
		button.DragStartAction = "Lift";
		button.DragCancelAction = "Cancel";
		button.DragInAction = "In";
		button.DragOutAction = "Out";
		button.DblTouchAction = "Twice";
		button.Target = button.DragStartTarget = button.DragInTarget = button.DragOutTarget = button.DblTouchTarget = receiver;
		button.Parameter.parameter1 = name;
	}

	[Fact]
	public void TouchesReachButtonsAsDownUpMoveDragsAndDoubleTouch()
	{
		MenuTests.Boot();
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		Make("A", 0f, ReactionType.ButtonDown, TouchableOption.DragOut | TouchableOption.DragStart, receiver);
		Make("B", 200f, ReactionType.ButtonUp, TouchableOption.DragIn, receiver);
		Make("C", -200f, ReactionType.ButtonMove, TouchableOption.None, receiver);
		// One empty frame lets the three new buttons start before any touch arrives.
		UnityHost.Step(Frame);
		// pressed, its quad dims; a drag makes a copy of its image that chases the finger; back on the button it is cancelled
		Feed("A", 0f, TouchPhase.Began);
		Feed("A", 0f, TouchPhase.Stationary);
		// While the finger rests on A, the first vertex colour of its image mesh has alpha 0.392.
		Assert.Equal(0.392f, MenuTests.Find<Button>("A").ImageObject.GetComponent<MeshFilter>().sharedMesh.colors[0].a);
		Feed("A", 30f, TouchPhase.Moved);
		Feed("A", 30f, TouchPhase.Stationary);
		// The dragged copy follows the 30 unit move in x and sits at z -5.
		Assert.Equal(new Vector3(30f, 0f, -5f), GameObject.Find("Image(Clone)").transform.position);
		Feed("A", 0f, TouchPhase.Ended);
		Assert.Null(GameObject.Find("Image(Clone)"));
		// dropped on another button: drag in there, drag out here
		Feed("A", 0f, TouchPhase.Began);
		// Released on B, this gives "in A>B" and then "out A>B". A is the owner of both, and B is
		// the p.to.
		Feed("B", 0f, TouchPhase.Moved);
		Feed("B", 0f, TouchPhase.Ended);
		// a touch acts on the up only when it ends where it began; two fingers at once are a double touch
		Feed("B", 0f, TouchPhase.Began);
		Feed("B", 300f, TouchPhase.Ended);
		Feed("B", 0f, TouchPhase.Began, new Touch(1, At("B"), TouchPhase.Began));
		// Two fingers begin together on B and give "twice B". Finger 0 ends on B and gives "act
		// B", while finger 1 ends 300 away.
		Feed("B", 0f, TouchPhase.Ended, new Touch(1, At("B", 300f), TouchPhase.Ended));
		Feed("C", 0f, TouchPhase.Began);
		Feed("C", 20f, TouchPhase.Moved);
		// C is a ButtonMove button without drag options, so its 20 unit move is reported as the
		// delta in "act C 20".
		Feed("C", 20f, TouchPhase.Ended);
		// In order: A acts on down and starts a drag, and the drag back onto A is cancelled. A
		// acts and drags again onto B. Then come the double touch with B's up, and finally C's
		// move. The lift at 300 off B adds nothing.
		Assert.Equal(new[] { "act A", "start A", "cancel A", "act A", "start A", "in A>B", "out A>B", "twice B", "act B", "act C 20" }, receiver.Got);
	}

	static void Click(string name)
	{
		// A press and a release, each held for one frame at the control's centre.
		UnityHost.SetMouse(At(name), true);
		UnityHost.Step(Frame);
		UnityHost.SetMouse(At(name), false);
		UnityHost.Step(Frame);
	}

	[Fact]
	public void MouseAndKeyboardAreOffOnAndroidAndElsewhereReachCheckBoxesAndButtons()
	{
		MenuTests.Boot();
		MenuTests.Menu();
		TestGame.Do("tap Option");
		GameObject camera = GameObject.Find("UI Camera");
		// Both devices are added to the UI camera. The mouse is given the camera to map the
		// pointer to controls.
		MouseDevice mouse = camera.AddComponent<MouseDevice>();
		mouse.m_camera = camera.GetComponent<Camera>();
		KeyboardDevice keyboard = camera.AddComponent<KeyboardDevice>();
		MenuTests.Find<Button>("Credits").KeyCode = KeyCode.C;
		Click("BGM");
		// On the default Android platform neither device acts: BGM stays checked, and key C leaves
		// the scene at GameOption.
		Assert.Contains("scene: GameOption\ncontrols: Back, ResetData, Credits, BGM [x]", TestGame.Do("key C"));
		// a desktop player leaves them on
		mouse.enabled = keyboard.enabled = true;
		Click("BGM");
		Assert.False(MenuTests.Find<CheckBox>("BGM").Checked);
		Assert.Contains("scene: GameCredits", TestGame.Do("key C"));
	}

	[Fact]
	public void KeysDriveTheJoystickWhilePlayingAndTheCameraFollowsWithinBounds()
	{
		MenuTests.Boot();
		MenuTests.Menu();
		TestGame.Do("tap Play", "tap FreePlay", "tap Yes");
		Transform stick = GameObject.Find("Controller").transform, camera = GameObject.Find("Main Camera").transform;
		Vector3 rest = stick.position;
		UnityHost.SetKey(KeyCode.A, true);
		// Before a level is chosen, holding A for half a second leaves the stick at rest.
		UnityHost.Run(0.5f);
		Assert.Equal(rest, stick.position);
		UnityHost.SetKey(KeyCode.A, false);
		BoxCollider bounds = new GameObject("Bounds").AddComponent<BoxCollider>();
		bounds.transform.position = new Vector3(0f, 1000f, 0f);
		// The box is 20 wide in x, centred on 0. CameraScroll is to keep the view inside it.
		bounds.size = new Vector3(20f, 1f, 100f);
		camera.GetComponent<CameraScroll>().Bounds = bounds;
		TestGame.Do("tap Easy");
		UnityHost.SetKey(KeyCode.A, true);
		UnityHost.Run(2f);
		// After two seconds of A, the stick sits 50 to the left of its rest.
		Assert.Equal(rest - new Vector3(50f, 0f, 0f), stick.position);
		// the view is 2 * 5 * 16 / 9 wide: the 20 wide bounds leave the camera 10 - 80 / 9 each side
		Assert.Equal(80f / 9f - 10f, camera.position.x, 0.01f);
		UnityHost.SetKey(KeyCode.A, false);
		UnityHost.Step(Frame);
		// One frame after A is let go, the stick is back at rest.
		Assert.Equal(rest, stick.position);
	}

	[Fact]
	public void DevicesDriveVirtualInputThroughItsControllerAndItTellsTargetsWhatChanged()
	{
		MenuTests.Boot();
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		GameObject go = new GameObject("Input");
		VirtualInput input = go.AddComponent<VirtualInput>();
		foreach (InputStateType type in new[] { InputStateType.Horizontal, InputStateType.Vertical, InputStateType.Attack })
			input.m_inputStateList.Add(new VirtualInputState { type = type, target = receiver, isVolatile = InputStateType.Attack == type });
		VirtualInputController controller = go.AddComponent<VirtualInputController>();
		controller.m_controlledVirtualInput = input;
		KeyboardDevice keyboard = go.AddComponent<KeyboardDevice>();
		// The callbacks name no functions and point at the controller. The expected list below
		// still shows LeftArrow reaching Horizontal as -1.
		keyboard.m_acceptableKey.Add(new KeyCallback { m_keyCode = KeyCode.LeftArrow, m_target = controller, m_downFuncName = "", m_upFuncName = "", m_pressedFuncName = "" });
		JoyStickDevice pad = go.AddComponent<JoyStickDevice>();
		pad.m_acceptableAxis.Add(new JoyStickCallback { m_axis = JoyStickAxis.Vertical, m_target = controller, m_pressedFuncName = "" });
		pad.m_acceptableKey.Add(new JoyStickCallback { m_keyCode = JoyStickCode.Button0, m_target = controller, m_downFuncName = "Attack", m_upFuncName = "", m_pressedFuncName = "" });
		UnityHost.Step(Frame);
		keyboard.enabled = pad.enabled = true;
		// LeftArrow held 0.1 s gives Horizontal Pressed -1, then Up 0. Button0 gives Attack Down
		// 0, and the axis at 0.5 gives Vertical Pressed 0.5.
		TestGame.Do("key LeftArrow 0.1", "wait 0.1", "key JoystickButton0 0.1");
		UnityHost.SetAxis("Vertical", 0.5f);
		TestGame.Do("wait 0.1");
		// Vertical Up 0 is recorded before any key is pressed.
		Assert.Equal(new[] { "Vertical Up 0", "Horizontal Pressed -1", "Horizontal Up 0", "Attack Down 0", "Vertical Pressed 0.5" }, receiver.Got);
		// Down, then Up too, then Down let go: Up still holds the vertical state
		pad.enabled = false;
		receiver.Got.Clear();
		foreach (KeyCode arrow in new[] { KeyCode.UpArrow, KeyCode.DownArrow })
			keyboard.m_acceptableKey.Add(new KeyCallback { m_keyCode = arrow, m_target = controller, m_downFuncName = "", m_upFuncName = "", m_pressedFuncName = "" });
		foreach ((KeyCode arrow, bool down) in new[] { (KeyCode.DownArrow, true), (KeyCode.UpArrow, true), (KeyCode.DownArrow, false), (KeyCode.UpArrow, false) })
		{
			UnityHost.SetKey(arrow, down);
			UnityHost.Run(0.1f);
		}
		// Down gives -1, and Up while Down is held gives 1. Letting Down go while Up is held adds
		// nothing, and letting Up go gives Up 0.
		Assert.Equal(new[] { "Vertical Pressed -1", "Vertical Pressed 1", "Vertical Up 0" }, receiver.Got);
	}
}
