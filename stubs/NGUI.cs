// Stand-in for the NGUI widgets that the game's scripts use: a label's text, a sprite's name and a button.
// Nothing is drawn; the host shows the texts and taps the buttons.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
	// The button whose click is being handled, set only while its onClick runs.
	public static UIButton current;
	public bool isEnabled = true;
	public Action onClick;

	// Sent by the host, as NGUI's camera sends it to the tapped object. A disabled button takes no tap.
	void OnClick()
	{
		if (!isEnabled || onClick == null) return;
		UIButton previous = current;
		current = this;
		try { onClick(); }
		finally { current = previous; }
	}
}
