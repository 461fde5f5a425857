// A stand-in for the native Play Games library (gpg): it takes the place of the library's
// RealTimeRoomConfig_Dispose entry point for the plugin files that call it.
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.Cwrapper
{
    public static class RealTimeRoomConfig
    {
        /// <summary>
        /// How many times RealTimeRoomConfig_Dispose was called, so a caller can see a block freed.
        /// </summary>
        public static int DisposeCount;

        /// <summary>
        /// Frees the native block, which was allocated with Marshal.AllocHGlobal.
        /// </summary>
        public static void RealTimeRoomConfig_Dispose(HandleRef self)
        {
            DisposeCount++;
            Marshal.FreeHGlobal(self.Handle);
        }
    }
}
