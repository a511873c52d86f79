using System.Runtime.CompilerServices;
using Xamarin.Forms.Platform;
using Xunit;

// Application.Current and the popup stack are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Component.Core.Forms.Tests
{
    internal static class Startup
    {
        [ModuleInitializer]
        internal static void Init()
        {
            FormsPlatform.Init();
        }
    }
}
