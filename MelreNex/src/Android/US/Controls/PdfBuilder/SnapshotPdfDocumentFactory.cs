/*
 * Makes a snapshot PDF document builder from a generation context.
 */
namespace MelreNex.Android.US.Controls.PdfBuilder
{
	public interface SnapshotPdfDocumentFactory<T>
	{
		ISnapshotPdfDocument<T> CreateDocumentInstance(PdfGenerationContext context);
	}
}
