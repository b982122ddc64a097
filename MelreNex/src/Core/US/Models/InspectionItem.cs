/*
 * Carries one item of an inspection as settable string fields, with nothing computed or checked
 * here.
 */
using MelreNex.Core.US.Models.Interfaces;
using MelreNex.US.BaseModels;

namespace MelreNex.Core.US.Models
{
    public class InspectionItem : BaseUuidModel, IInspectionItem
    {
        public InspectionItem()
        {
            
        }

		/// <summary>
		/// Stored as a string, unlike the long key in the obsolete InspectionItemModel.
		/// </summary>
		public string InspectionDetailsId { get; set; }

		public string Identifier { get; set; }

		public string Category { get; set; }

		public string Title { get; set; }

		public string Description { get; set; }

        public string InspectionResult { get; set; }

		public string Notes { get; set; }

        public string GroupLabel { get; set; }
    }
}
