/*
 * Builds a snapshot PDF one section at a time, then returns the finished document of type T.
 */
namespace MelreNex.Android.US.Controls.PdfBuilder
{
	public interface ISnapshotPdfDocument<T>
	{
		void WriteTitleHeader();
		void WriteSubTitleHeader();
		void WriteReportSummarySection();
		void WritePeriodSummarySection();
		void WriteDetailSection();
		void WriteFooter();
		void WriteWatermark();

		T GetPdfDocument();
	}
}
