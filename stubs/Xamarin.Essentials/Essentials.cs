// Stand-in for Xamarin.Essentials 1.8.1 on this Linux machine: the members the app calls, with the
// package's signatures. The "device" is configured by environment variables, read at each call:
//   BRIVEVIO_DATA         folder of the device's files (secure storage, cache, version history); default ./data
//   BRIVEVIO_PERMISSIONS  permissions the user grants: "all" (default), "none", or names such as LocationWhenInUse,StorageRead
//   BRIVEVIO_LOCATION     the device's position as "latitude,longitude"; empty means no fix
// What a phone would open or show (browser, share sheet, settings) is printed instead.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    static class Device
    {
        public static string DataFolder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("BRIVEVIO_DATA");
                folder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "data" : folder);
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }

    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().RequestAsync();

        public static bool ShouldShowRationale<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().ShouldShowRationale();

        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();
            public abstract Task<PermissionStatus> RequestAsync();
            public abstract bool ShouldShowRationale();
        }

        public class BasePlatformPermission : BasePermission
        {
            public override Task<PermissionStatus> CheckStatusAsync()
            {
                var granted = (Environment.GetEnvironmentVariable("BRIVEVIO_PERMISSIONS") ?? "all").Split(',').Select(p => p.Trim());
                var name = GetType().Name;
                var allowed = granted.Contains("all") || granted.Contains(name);
                return Task.FromResult(allowed ? PermissionStatus.Granted : PermissionStatus.Denied);
            }

            public override async Task<PermissionStatus> RequestAsync()
            {
                var status = await CheckStatusAsync();
                Console.WriteLine($"[permission] {GetType().Name} asked: {status}");
                return status;
            }

            public override bool ShouldShowRationale() => false;
        }

        public class LocationWhenInUse : BasePlatformPermission
        {
        }

        public class StorageRead : BasePlatformPermission
        {
        }

        public class StorageWrite : BasePlatformPermission
        {
        }
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string devicePlatform;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        DevicePlatform(string devicePlatform) => this.devicePlatform = devicePlatform;

        public bool Equals(DevicePlatform other) => devicePlatform == other.devicePlatform;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => devicePlatform?.GetHashCode() ?? 0;
        public override string ToString() => devicePlatform ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public static class SecureStorage
    {
        static readonly object gate = new object();

        static string FilePath => Path.Combine(Device.DataFolder, "securestorage.json");

        static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        static void Write(Dictionary<string, string> values) =>
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));

        public static Task<string> GetAsync(string key)
        {
            lock (gate)
                return Task.FromResult(Read().TryGetValue(key, out var value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            lock (gate)
            {
                var values = Read();
                values[key] = value;
                Write(values);
            }
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            lock (gate)
            {
                var values = Read();
                var removed = values.Remove(key);
                Write(values);
                return removed;
            }
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine($"[launcher] open {uri}");
            return Task.CompletedTask;
        }
    }

    public abstract class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public class FileBase
    {
        public FileBase(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }

    public class ShareFile : FileBase
    {
        public ShareFile(string fullPath) : base(fullPath)
        {
        }
    }

    public class ShareFileRequest : ShareRequestBase
    {
        public ShareFile File { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            Console.WriteLine($"[share] {request.Title}: {request.File.FullPath} ({new FileInfo(request.File.FullPath).Length} bytes)");
            return Task.CompletedTask;
        }
    }

    public static class FileSystem
    {
        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(Device.DataFolder, "cache")).FullName;
    }

    public static class AppInfo
    {
        public static void ShowSettingsUI() => Console.WriteLine("[settings] the app's settings screen opens");
    }

    /// <summary>
    /// The builds launched so far are kept in a file; the first process of a build is its first launch.
    /// </summary>
    public static class VersionTracking
    {
        const string CurrentBuild = "1";

        static VersionTracking()
        {
            var file = Path.Combine(Device.DataFolder, "versiontracking.txt");
            var builds = File.Exists(file) ? File.ReadAllLines(file) : Array.Empty<string>();
            IsFirstLaunchForCurrentBuild = !builds.Contains(CurrentBuild);
            if (IsFirstLaunchForCurrentBuild)
                File.AppendAllLines(file, new[] { CurrentBuild });
        }

        public static bool IsFirstLaunchForCurrentBuild { get; }
    }

    public enum DistanceUnits { Kilometers, Miles }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public Location(Location point)
        {
            if (point == null)
                throw new ArgumentNullException(nameof(point));
            Latitude = point.Latitude;
            Longitude = point.Longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units)
        {
            const double earthRadiusKm = 6371;
            double Rad(double degrees) => degrees * Math.PI / 180;
            var dLat = Rad(locationEnd.Latitude - locationStart.Latitude);
            var dLon = Rad(locationEnd.Longitude - locationStart.Longitude);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                    Math.Cos(Rad(locationStart.Latitude)) * Math.Cos(Rad(locationEnd.Latitude)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            var km = earthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return units == DistanceUnits.Kilometers ? km : km / 1.609344;
        }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync() => GetLocationAsync();

        public static Task<Location> GetLocationAsync()
        {
            var setting = Environment.GetEnvironmentVariable("BRIVEVIO_LOCATION");
            var parts = (setting ?? string.Empty).Split(',');
            if (parts.Length != 2)
                return Task.FromResult<Location>(null);
            return Task.FromResult(new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture)));
        }
    }
}
