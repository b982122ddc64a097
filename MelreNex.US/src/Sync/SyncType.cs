/*
 * Flags enum: PushPull (3) equals Push | Pull, so HasFlag tests each direction.
 */
using System;

namespace MelreNex.US.Sync
{
    [Flags]
    public enum SyncType
    {
        Push = 1,
        Pull = 2,
        PushPull = 3
    }
}
