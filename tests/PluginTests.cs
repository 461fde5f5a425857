/*
 * Checks small plugin wrappers without a device: a client that throws with its stored message,
 * config objects that free a native pointer once or lend it out as a handle, and the numeric form
 * of the plugin version. Parallel runs are turned off for the whole assembly, because
 * RealTimeRoomConfig.DisposeCount is a static counter read before and after disposal.
 */
using System;
using System.Runtime.InteropServices;
using GooglePlayGames;
using GooglePlayGames.Native;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
    [Fact]
    public void UnsupportedAppStateClientThrowsWithItsMessage()
    {
        var client = new UnsupportedAppStateClient("no app state here");
        // Both state calls throw NotImplementedException carrying the constructor's message, and a
        // null message is refused at construction.
        Assert.Equal("no app state here", Assert.Throws<NotImplementedException>(() => client.LoadState(0, null)).Message);
        Assert.Equal("no app state here", Assert.Throws<NotImplementedException>(() => client.UpdateState(1, new byte[1], null)).Message);
        Assert.Throws<ArgumentNullException>(() => new UnsupportedAppStateClient(null));
    }

    [Fact]
    public void RealtimeRoomConfigFreesItsBlockOnce()
    {
        Assert.Null(RealtimeRoomConfig.FromPointer(IntPtr.Zero));
        // Disposing twice must raise the counter only once, and a zero pointer gives no wrapper at
        // all.
        RealtimeRoomConfig config = RealtimeRoomConfig.FromPointer(Marshal.AllocHGlobal(16));
        int before = RealTimeRoomConfig.DisposeCount;
        config.Dispose();
        config.Dispose();
        Assert.Equal(before + 1, RealTimeRoomConfig.DisposeCount);
    }

    class Config : PlatformConfiguration
    {
        public Config(IntPtr pointer) : base(pointer) { }
        /// <summary>
        /// An empty CallDispose lets the test pass in an arbitrary pointer value that is never
        /// freed.
        /// </summary>
        protected override void CallDispose(HandleRef selfPointer) { }
    }

    [Fact]
    public void PlatformConfigurationLendsItsPointer()
    {
        var config = new Config(new IntPtr(42));
        Assert.Equal(new IntPtr(42), config.AsHandle().Handle);
    }

    [Fact]
    public void VersionIntIsTheVersionStringReadAsHexDigits()
    {
        // Each dot-separated part is padded to two digits and the joined string is read as hex, so
        // a version such as 1.2.3 would read as 0x010203.
        string digits = string.Concat(Array.ConvertAll(PluginVersion.VersionString.Split('.'), p => p.PadLeft(2, '0')));
        Assert.Equal(PluginVersion.VersionInt, Convert.ToInt32(digits, 16));
    }
}
