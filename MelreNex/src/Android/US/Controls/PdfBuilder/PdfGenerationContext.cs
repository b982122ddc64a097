namespace MelreNex.Android.US.Controls.PdfBuilder
{
	/// <summary>
	/// What a snapshot document is made from.
	/// </summary>
	public class PdfGenerationContext
	{
	}
}
