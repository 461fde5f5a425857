using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>
    /// Holds a native pointer and hands it to CallDispose once, on the first Dispose while the
    /// pointer is live.
    /// </summary>
    internal abstract class BaseReferenceHolder : IDisposable
    {
        private IntPtr mSelfPointer;

        protected BaseReferenceHolder(IntPtr pointer)
        {
            mSelfPointer = pointer;
        }

        protected HandleRef SelfPtr()
        {
            return new HandleRef(this, mSelfPointer);
        }

        protected abstract void CallDispose(HandleRef selfPointer);

        public void Dispose()
        {
            if (mSelfPointer != IntPtr.Zero)
            {
                CallDispose(SelfPtr());
                mSelfPointer = IntPtr.Zero;
            }
        }
    }
}
