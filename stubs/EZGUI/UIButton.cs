// Stand-in for the GUI kit's controls: a button that, tapped while shown and enabled, plays its
// click sound and calls scriptWithMethodToInvoke.Invoke(methodToInvoke, 0); held down its state is
// ACTIVE. Radio buttons, state toggles and sliders build on it; a toggle or slider calls its
// value-changed delegates on every change.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public interface IUIObject
{
}

public delegate void EZValueChangedDelegate(IUIObject obj);

public class UIButton : SpriteRoot, IUIObject
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED
	}

	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;
	public AudioSource soundOnClick;

	CONTROL_STATE state = CONTROL_STATE.NORMAL;
	internal bool held;
	readonly List<EZValueChangedDelegate> changeDelegates = new List<EZValueChangedDelegate>();

	public CONTROL_STATE controlState
	{
		get { return held ? CONTROL_STATE.ACTIVE : state; }
	}

	/// <summary>
	/// DISABLED also switches the control off; the other states change only its look.
	/// </summary>
	public void SetControlState(CONTROL_STATE s)
	{
		state = s;
		if (s == CONTROL_STATE.DISABLED)
		{
			controlIsEnabled = false;
		}
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegates.Add(del);
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		changeDelegates.Clear();
		changeDelegates.Add(del);
	}

	protected void ValueChanged()
	{
		foreach (EZValueChangedDelegate del in changeDelegates.ToArray())
		{
			del(this);
		}
	}

	protected static void PlaySound(AudioSource source)
	{
		if (source != null)
		{
			source.PlayOneShot(source.clip);
		}
	}

	internal virtual void Tap()
	{
		PlaySound(soundOnClick);
		if (scriptWithMethodToInvoke != null && methodToInvoke != string.Empty)
		{
			scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
		}
	}

	internal override string Describe()
	{
		return "button " + controlState + " " + width + "x" + height;
	}
}

public class UIRadioBtn : UIButton
{
	public AudioSource soundToPlay;

	public void SetState(int s)
	{
		SetControlState((CONTROL_STATE)s);
	}

	internal override void Tap()
	{
		PlaySound(soundToPlay);
		base.Tap();
	}

	internal override string Describe()
	{
		return "radio " + controlState;
	}
}

public class UIStateToggleBtn : UIButton
{
	public string[] states = new string[] { "0" };
	int stateNum;

	public int StateNum
	{
		get { return stateNum; }
	}

	public string StateName
	{
		get { return states[stateNum]; }
	}

	public void SetToggleState(int s)
	{
		if (s != stateNum)
		{
			stateNum = s;
			ValueChanged();
		}
	}

	public void SetState(int s)
	{
		SetToggleState(s);
	}

	/// <summary>
	/// A tap moves to the next state.
	/// </summary>
	internal override void Tap()
	{
		SetToggleState((stateNum + 1) % states.Length);
		base.Tap();
	}

	internal override string Describe()
	{
		return "toggle " + StateName;
	}
}

public class UISlider : UIButton
{
	float sliderValue;

	/// <summary>
	/// From 0 to 1.
	/// </summary>
	public float Value
	{
		get { return sliderValue; }
		set
		{
			float clamped = Mathf.Clamp01(value);
			if (clamped != sliderValue)
			{
				sliderValue = clamped;
				ValueChanged();
			}
		}
	}

	internal override string Describe()
	{
		return "slider " + sliderValue.ToString("0.00", CultureInfo.InvariantCulture);
	}
}
