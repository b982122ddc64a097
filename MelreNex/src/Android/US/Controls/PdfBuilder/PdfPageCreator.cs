/*
 * Creates PDF pages of type T and reports the current and next page numbers.
 */
namespace MelreNex.Android.US.Controls.PdfBuilder
{
	public interface PdfPageCreator<T>
	{
		T CreateNewPage();
		T GetCurrentPage();

		int GetCurrentPageNumber();
		int GetNextPageNumber();
	}
}
