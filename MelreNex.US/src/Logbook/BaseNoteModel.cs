/*
 * The text and creation time that note models share, over an auto-increment base model.
 */
using System;
using MelreNex.US.BaseModels;

namespace MelreNex.US.Logbook
{
    public class BaseNoteModel : BaseAutoIncrementModel, IBaseNoteModel
    {
        public string Note { get; set; }
        public DateTime CreatedTimeStamp { get; set; }
    }
}
