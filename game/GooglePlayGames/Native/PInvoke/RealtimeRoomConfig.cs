/*
 * Wraps a native real-time room configuration pointer and releases it through the native
 * RealTimeRoomConfig_Dispose call. FromPointer maps a zero pointer to null, so callers get no
 * wrapper when no native config exists.
 */
using System;
using System.Runtime.InteropServices;
using GooglePlayGames.Native.Cwrapper;

namespace GooglePlayGames.Native.PInvoke
{
    internal class RealtimeRoomConfig : BaseReferenceHolder
    {
        internal RealtimeRoomConfig(IntPtr selfPointer) : base(selfPointer)
        {
        }

        protected override void CallDispose(HandleRef selfPointer)
        {
            RealTimeRoomConfig.RealTimeRoomConfig_Dispose(selfPointer);
        }

        internal static RealtimeRoomConfig FromPointer(IntPtr selfPointer)
        {
            if (selfPointer.Equals(IntPtr.Zero)) return null;
            return new RealtimeRoomConfig(selfPointer);
        }
    }
}
