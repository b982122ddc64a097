using System;

namespace MelreNex.Core.US.Repository
{
    /// <summary>
    /// Work to run as one database transaction.
    /// </summary>
    public class InTransaction
    {
        public InTransaction(Action work)
        {
            Work = work;
        }

        public Action Work { get; }
    }
}
