/*
 * Keeps a static registry of every active Touchable and orders it by z position so hit testing can
 * check the nearest candidates first. Components add themselves in OnEnable and remove themselves
 * in OnDisable or OnDestroy. Only an addition raises the dirty flag, so SortTouchables re-sorts
 * only after the list gains a member. Subclasses supply hit testing and the touch and drag
 * callbacks, while DragOut, DragCancel and DblTouch default to doing nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZCompare : IComparer<Touchable>
{
    /// <summary>
    /// Orders by ascending z, so the first argument sorts earlier when its z is smaller, e.g. z -1
    /// comes before z 0, and equal z gives 0.
    /// </summary>
    public int Compare(Touchable rhs, Touchable lhs)
	{
		if (rhs.transform.position.z < lhs.transform.position.z) return -1;
		if (rhs.transform.position.z > lhs.transform.position.z) return 1;

		return 0;
    }
}

[AddComponentMenu("")]
public abstract class Touchable : MonoBehaviour
{
	[SerializeField]
	bool m_isEnable = true;
	public TouchableOption m_option;

	static public List<Touchable> s_touchableList = new List<Touchable>();

	public abstract bool HitTest(TouchResult touchResult);
	public abstract void TouchBegin(TouchResult touchResult);
	public abstract void TouchEnd(TouchResult touchResult);
	public abstract void TouchMove(TouchResult touchResult);
	public abstract void TouchDropDown(TouchResult touchResult);

	public abstract void DragStart(TouchResult touchResult);
	public abstract void DragIn(TouchResult touchResult);
	public abstract void DragMove(TouchResult touchResult);

	static bool isHaveToSort = true;
	static public void SortTouchables()
	{
		// Removal never sets the flag, because List.Remove keeps the remaining items in order and
		// the list stays sorted.
		if (!isHaveToSort) return;

		ZCompare zCompare = new ZCompare();
		// List.Sort is not stable, so touchables with equal z may swap places between sorts.
		Touchables.Sort(zCompare.Compare);
		isHaveToSort = false;
	}

	static public List<Touchable> Touchables { get { return s_touchableList; } }

	public bool IsEnable { get { return m_isEnable; } }
	public virtual void SetEnable(bool isEnable) { m_isEnable = isEnable; }

	public void OnEnable()
	{
		s_touchableList.Add(this);
		// A new member lands at the end regardless of its z, so the next SortTouchables must
		// reorder the list.
		isHaveToSort = true;
	}

	public void OnDisable()
	{
		s_touchableList.Remove(this);
	}

	public void OnDestroy()
	{
		s_touchableList.Remove(this);
	}

	public TouchableOption Option { get { return m_option; } set { m_option = value; } }

	public void Enable() { SetEnable(true); }
	public void Disable() { SetEnable(false); }

	public virtual void DragOut(TouchResult touchResult) { }
	public virtual void DragCancel(TouchResult touchResult) { }
	public virtual void DblTouch(TouchResult touchResult) { }
}
