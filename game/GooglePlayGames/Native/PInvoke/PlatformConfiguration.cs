/*
 * Base for native platform configuration wrappers: holds a native pointer through
 * BaseReferenceHolder and hands it out as a HandleRef for interop calls.
 */
using GooglePlayGames.Native.Cwrapper;
using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.PInvoke
{
    internal abstract class PlatformConfiguration : BaseReferenceHolder
    {
        protected PlatformConfiguration(IntPtr selfPointer)
            : base(selfPointer)
        {
        }

        internal HandleRef AsHandle()
        {
            return SelfPtr();
        }
    }
}
