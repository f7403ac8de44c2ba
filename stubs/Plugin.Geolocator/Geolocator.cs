// Stand-in for Plugin.Geolocator (not served by any registry). There is no device and so no
// position fix: geolocation is not available, there is no last known position (null), and asking
// for a position fails with a GeolocationException (PositionUnavailable), which the app's
// DeviceManager.LocateUser turns into its error callback without logging it.
using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    /// <summary>A position on Earth, in degrees.</summary>
    public class Position
    {
        public Position()
        {
        }

        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    /// <summary>Why no position could be given.</summary>
    public enum GeolocationError
    {
        /// <summary>No position can be obtained.</summary>
        PositionUnavailable,
        /// <summary>The user did not allow location access.</summary>
        Unauthorized
    }

    /// <summary>A failed position request.</summary>
    public class GeolocationException : Exception
    {
        public GeolocationError Error { get; }

        public GeolocationException(GeolocationError error)
            : base($"A geolocation error occurred: {error}")
        {
            Error = error;
        }
    }

    /// <summary>The location service the app calls.</summary>
    public interface IGeolocator
    {
        /// <summary>Wanted accuracy, in meters.</summary>
        double DesiredAccuracy { get; set; }
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }
        /// <summary>The cached position, or null when there is none.</summary>
        Task<Position> GetLastKnownLocationAsync();
        /// <summary>A new position fix; throws GeolocationException when none can be had.</summary>
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
    }
}

namespace Plugin.Geolocator
{
    /// <summary>Gives the location service.</summary>
    public static class CrossGeolocator
    {
        static readonly IGeolocator current = new NoDeviceGeolocator();

        public static IGeolocator Current => current;
    }

    /// <summary>The location service without a device: never a fix.</summary>
    sealed class NoDeviceGeolocator : IGeolocator
    {
        public double DesiredAccuracy { get; set; } = 100;

        public bool IsGeolocationAvailable => false;

        public bool IsGeolocationEnabled => false;

        public Task<Position> GetLastKnownLocationAsync() => Task.FromResult<Position>(null);

        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            if (token.HasValue && token.Value.IsCancellationRequested)
                return Task.FromCanceled<Position>(token.Value);
            return Task.FromException<Position>(new GeolocationException(GeolocationError.PositionUnavailable));
        }
    }
}
