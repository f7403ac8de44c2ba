using System;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// Developer overrides, all off: no login, device, user or network version is forced.
    /// </summary>
    public static class DebugConfig
    {
        public const bool DisableDischarge = false;
        public const bool HasNetworkVersion = false;
        public const bool ForceDisableNetworkVersion = false;
        public static readonly Guid? UserId = null;
        public static readonly Guid? DeviceId = null;
        public static readonly string UserLogin = null;
        public static readonly string UserPassword = null;
    }
}
