// Stand-in for the Xam.Plugin.Badge package, which is not served on this machine. There is no
// launcher icon here, so CrossBadge.Current prints the badge it would show.
using System;
using Badge.Plugin.Abstractions;

namespace Badge.Plugin.Abstractions
{
    public interface IBadge
    {
        void ClearBadge();

        void SetBadge(int badgeNumber);
    }
}

namespace Badge.Plugin
{
    public static class CrossBadge
    {
        public static IBadge Current { get; } = new ConsoleBadge();

        class ConsoleBadge : IBadge
        {
            public void ClearBadge() => Console.WriteLine("[badge] cleared");

            public void SetBadge(int badgeNumber) => Console.WriteLine($"[badge] {badgeNumber}");
        }
    }
}
