/*
 * Implements AppStateClient with LoadState and UpdateState both throwing NotImplementedException
 * with the one stored message, so any state load or update fails at the call and the listener is
 * never invoked. The message passes through Misc.CheckNotNull when the client is built.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;

#pragma warning disable 0168

namespace GooglePlayGames.Native
{
    internal class UnsupportedAppStateClient : AppStateClient
    {
        private readonly string mMessage;

        internal UnsupportedAppStateClient(string message)
        {
            mMessage = Misc.CheckNotNull(message);
        }

        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            throw new NotImplementedException(mMessage);
        }

        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            throw new NotImplementedException(mMessage);
        }
    }
}
