// Helpers the start uses to put together the scenes and prefabs: plain objects, blank sprites and
// texts, buttons wired to their handler as in the inspector, and dialog frames.
using UnityEngine;

internal static class Build
{
	internal static GameObject Object(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	internal static T Sprite<T>(GameObject parent, string name, float x, float y, float width, float height) where T : SpriteRoot
	{
		T sprite = Object(name, parent, x, y).AddComponent<T>();
		sprite.width = width;
		sprite.height = height;
		return sprite;
	}

	/// <summary>
	/// A control that calls target's method when tapped.
	/// </summary>
	internal static T Control<T>(GameObject parent, string name, float x, float y, MonoBehaviour target, string method) where T : UIButton
	{
		T control = Sprite<T>(parent, name, x, y, 160f, 60f);
		control.scriptWithMethodToInvoke = target;
		control.methodToInvoke = method;
		return control;
	}

	internal static UIButton Button(GameObject parent, string name, float x, float y, MonoBehaviour target, string method)
	{
		return Control<UIButton>(parent, name, x, y, target, method);
	}

	internal static UISlider Slider(GameObject parent, string name, float y)
	{
		return Control<UISlider>(parent, name, 0f, y, null, string.Empty);
	}

	internal static SpriteText Text(GameObject parent, string name, float x, float y, string text)
	{
		SpriteText label = Object(name, parent, x, y).AddComponent<SpriteText>();
		label.Text = text;
		return label;
	}

	/// <summary>
	/// A dialog frame centred on the screen, 20 units in front of the GUI camera; its background
	/// covers its controls, so hidden off the left edge none of them is on screen.
	/// </summary>
	internal static GameObject Frame(GameObject parent, string name, float width, float height)
	{
		GameObject frame = Object(name, parent, 0f, 0f, 20f);
		frame.AddComponent<GuiScreenReposition>();
		GuiHideController hide = frame.AddComponent<GuiHideController>();
		hide.hideType = GuiHideController.eHideType.INSTANT;
		hide.hideDirection = GuiHideController.eHideDirection.LEFT;
		SpriteRoot background = frame.AddComponent<SpriteRoot>();
		background.width = width;
		background.height = height;
		return frame;
	}

	internal static AudioClip Clip(string name, float length)
	{
		return new AudioClip(name, length);
	}
}
