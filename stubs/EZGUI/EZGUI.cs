// Stand-in for the EZ GUI package (not its code): the text, button, toggle and panel classes
// the game's scripts use. host/ taps controls with Tap().
using UnityEngine;

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP }

	public INPUT_EVENT evt;
}

public interface IUIObject
{
	void AddInputDelegate(EZInputDelegate del);
}

public class SpriteText : MonoBehaviour
{
	public string Text = "";
}

public class UIButton : MonoBehaviour, IUIObject
{
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	EZInputDelegate m_InputDelegate;

	public void AddInputDelegate(EZInputDelegate del)
	{
		m_InputDelegate += del;
	}

	/// <summary>
	/// An active, enabled control calls its input delegates with a TAP, then methodToInvoke on
	/// scriptWithMethodToInvoke. Returns false when the control ignores the tap.
	/// </summary>
	public virtual bool Tap()
	{
		if(!controlIsEnabled || !gameObject.activeInHierarchy)
			return false;
		POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		if(m_InputDelegate != null)
			m_InputDelegate(ref ptr);
		if(scriptWithMethodToInvoke != null && methodToInvoke != "")
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0);
		return true;
	}
}

public class UIStateToggleBtn : UIButton
{
	public int StateNum;

	public void SetState(int s)
	{
		StateNum = s;
	}

	/// <summary>
	/// A tap moves the toggle to its other state.
	/// </summary>
	public override bool Tap()
	{
		if(controlIsEnabled && gameObject.activeInHierarchy)
			SetState(1 - StateNum);
		return base.Tap();
	}
}

public class UIPanelManager : MonoBehaviour
{
	/// <summary>
	/// Makes the named child panel active.
	/// </summary>
	public void BringIn(string panelName)
	{
		transform.Find(panelName).gameObject.SetActiveRecursively(true);
	}
}
