/*
 * A note text with its creation time, on the auto-increment base model.
 */
using System;
using MelreNex.US.BaseModels;

namespace MelreNex.US.Logbook
{
    public interface IBaseNoteModel : IBaseAutoIncrementModel
    {
        string Note { get; set; }
        DateTime CreatedTimeStamp { get; set; }
    }
}
