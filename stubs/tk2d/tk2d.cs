// Stand-in for 2D Toolkit's sprite, text mesh and UI controls, called members only. Not the toolkit:
// nothing is drawn, and the host's Press stands for a touch on the control.
using UnityEngine;

public class tk2dSprite : MonoBehaviour { }

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";

	// The toolkit rebuilds its mesh here; there is nothing to draw.
	public void Commit() { }
}

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnClick;

	public void Press()
	{
		if (enabled)
			OnClick?.Invoke();
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
	bool isOn;
	public event System.Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn
	{
		get => isOn;
		set
		{
			if (isOn == value)
				return;
			isOn = value;
			OnToggle?.Invoke(this);
		}
	}

	public void Press()
	{
		if (enabled)
			IsOn = !IsOn;
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public float Value;
}
