// Stand-in for the GUI kit's sprites: a sized, hideable sprite drawn by the UIManager's camera, a
// packed sprite that remembers the animation it plays, and a text label. Nothing is drawn: the
// start's "show" lists the ones on screen.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;
	public Color color = Color.white;
	bool hidden;

	public virtual void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	public Camera RenderCamera
	{
		get { return UIManager.instance.rayCamera; }
	}

	internal virtual string Describe()
	{
		return "sprite";
	}

	/// <summary>
	/// The sprite's alpha while it is faded.
	/// </summary>
	internal string Faded()
	{
		return color.a < 0.995f ? " alpha " + color.a.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
	}
}

public class PackedSprite : SpriteRoot
{
	int animation;

	public void PlayAnim(int index)
	{
		animation = index;
	}

	internal override string Describe()
	{
		return "sprite anim " + animation;
	}
}

public class SpriteText : MonoBehaviour
{
	public string Text = string.Empty;
	public Color Color = Color.white;
	bool hidden;

	public void Hide(bool tf)
	{
		hidden = tf;
	}

	internal bool IsHidden()
	{
		return hidden;
	}
}
