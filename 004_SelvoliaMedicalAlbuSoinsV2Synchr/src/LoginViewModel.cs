/*
 * Carries login input as settable properties: credentials, software mark and sub-mark, mobile
 * platform and device id.
 */
using System;
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoinsV2.Synchro
{
    public class LoginViewModel
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public eSoftwareMark Mark { get; set; }

        public eSubSoftwareMark SubMark { get; set; }

        public eMobilePlatform Platform { get; set; }

        public Guid DeviceId { get; set; }
    }
}
