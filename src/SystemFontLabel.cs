using UnityEngine;

/// <summary>
/// A label written with the phone's own font at fontSize (the Tracer overlay): text is set, then
/// RenderText() draws it.
/// </summary>
public class SystemFontLabel : UILabel
{
	public int fontSize = 20;

	/// <summary>
	/// Draws text with the phone's font. This engine draws nothing; the label's text is what shows.
	/// </summary>
	public void RenderText()
	{
	}
}
