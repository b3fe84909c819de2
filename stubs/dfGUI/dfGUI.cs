// Stand-in for the dfGUI interface kit: controls that keep their state, a host-side click that
// bubbles OnClick up the parent objects, a progress bar that reports its changes, and touch
// joysticks whose position the host sets. A small working replacement; nothing is drawn.
using UnityEngine;

public class dfMouseEventArgs
{
	public dfControl Source;
}

public class dfControl : MonoBehaviour
{
	public bool IsInteractive = true;
	public float Width, Height;
	public Vector3 Position;

	/// <summary>Host side: a click reaches the control's scripts, then each parent's, nearest first.</summary>
	public bool Click ()
	{
		if (!gameObject.activeInHierarchy || !IsInteractive) return false;
		var args = new dfMouseEventArgs { Source = this };
		for (Transform t = transform; t; t = t.parent) Host.SendToObject (t.gameObject, "OnClick", this, args);
		return true;
	}
}

public class dfPanel : dfControl
{
	public int ZOrder;
}

public class dfLabel : dfControl
{
	public string Text = "";
}

public class dfButton : dfControl
{
	public string BackgroundSprite;
}

public class dfProgressBar : dfControl
{
	float value;
	public float MinValue = 0f, MaxValue = 100f;
	/// <summary>Kept within MinValue..MaxValue, as the kit's bar does (a full health bar stays at 100).</summary>
	public float Value {
		get { return value; }
		set {
			value = Mathf.Clamp (value, MinValue, MaxValue);
			if (this.value == value) return;
			this.value = value;
			Host.SendToObject (gameObject, "OnValueChanged", this, value);
		}
	}
}

public class dfTouchJoystick : dfControl
{
	public string JoystickID;
	/// <summary>Host side: where the stick is pushed, -1..1 on each axis.</summary>
	public Vector2 JoystickPosition;

	public static Vector2 GetJoystickPosition (string joystickID)
	{
		foreach (dfTouchJoystick stick in FindObjectsOfType<dfTouchJoystick> ())
			if (stick.JoystickID == joystickID) return stick.JoystickPosition;
		return Vector2.zero;
	}
}
