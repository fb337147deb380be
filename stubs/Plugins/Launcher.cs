// Stand-in for Xamarin.Essentials.Launcher (the served Xamarin.Essentials has no implementation for
// this platform and throws): the phone's browser, which prints the address it would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine($"browser: {uri}");
            return Task.CompletedTask;
        }
    }
}
