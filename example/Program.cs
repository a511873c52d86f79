// The host app's part: start the Xamarin.Forms platform stand-in, wire the library's classes in a
// container, and print what each call gives.
using System;
using System.Linq;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Forms.CustomControls;
using Component.Core.Forms.Repositories;
using Component.Core.Forms.Services;
using Microsoft.Extensions.DependencyInjection;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Platform;

// Init runs first so the platform services and system resources are in place before the
// Application and any page are created.
FormsPlatform.Init();
// Navigation works on the application's main page, so an Application must exist before any
// navigation call.
Application.Current = new Application();

// Services are singletons, so every resolution shares one instance; pages, the view model factory
// and ToggleView are transient, so the container makes a new one each time. The display is fixed
// at 720 x 1280 with density 2, and the network at full internet access.
var provider = new ServiceCollection()
    .AddLogging()
    .AddSingleton<IViewRepository, ViewRepository>()
    .AddSingleton<INavigationService, NavigationService>()
    .AddSingleton<IPopupNavigationService, PopupNavigationService>()
    .AddSingleton<IConfigurationService, ConfigurationService>()
    .AddSingleton<IAppPermissions, AppPermissions>()
    .AddSingleton<IDeviceInformationService>(new DeviceInformationService(
        () => new DisplayInfo(720, 1280, 2, DisplayOrientation.Portrait, DisplayRotation.Rotation0)))
    .AddSingleton<IConnectivity>(new PhoneConnectivity { NetworkAccess = NetworkAccess.Internet })
    .AddSingleton<IInternetConnectivityWatchdog, InternetConnectivityWatchdog>()
    .AddSingleton<IUiThreadService, UiThreadService>()
    .AddTransient<HomePage>()
    .AddTransient<DetailPage>()
    .AddTransient<DetailViewModelFactory>()
    .AddTransient(_ => new ToggleView { LeftText = "On", RightText = "Off" })
    .BuildServiceProvider();

// A view path must be registered before it is navigated to or shown; "detail" also names the
// factory that makes its view model.
var repository = provider.GetRequiredService<IViewRepository>();
await repository.Register<HomePage>("home");
await repository.Register<DetailPage, DetailViewModelFactory>("detail");
await repository.Register<ToggleView>("toggle");

var navigation = provider.GetRequiredService<INavigationService>();
await navigation.SetRootView("home");
var pages = Application.Current.MainPage.Navigation;
Console.WriteLine($"SetRootView: root page is {pages.NavigationStack[0].GetType().Name}");
// The parameters reach DetailViewModel.OnNavigatedTo, so Greeting reads "hello" from the top
// page's binding context.
await navigation.NavigateAsync("detail", new NavigationParameters { ["greeting"] = "hello" });
var detail = pages.NavigationStack.Last();
Console.WriteLine($"NavigateAsync: top page is {detail.GetType().Name}, its view model got '{((DetailViewModel)detail.BindingContext).Greeting}'");
// Going back from detail leaves only the root page, so the count printed is 1.
await navigation.GoBackAsync();
Console.WriteLine($"GoBackAsync: {pages.NavigationStack.Count} page left");

var popups = provider.GetRequiredService<IPopupNavigationService>();
await popups.ShowPopupAsync("toggle");
// The ToggleView is not a popup page itself, so it is read from the Content of the last page on
// the popup stack.
var toggle = (ToggleView)PopupNavigation.Instance.PopupStack.Last().Content;
// The command is set before the tap below, so the tap can reach it.
toggle.SelectedItemChangedCommand = new Command<string>(item => Console.WriteLine($"ToggleView: command got '{item}'"));
// SendTapped raises the right panel's first gesture recognizer as a user's tap would; the printed
// SelectedItem then shows what the toggle did with it.
var rightPanel = toggle.FindByName<PancakeView>("RightPancake");
((TapGestureRecognizer)rightPanel.GestureRecognizers[0]).SendTapped(rightPanel);
Console.WriteLine($"ShowPopupAsync: {PopupNavigation.Instance.PopupStack.Count} popup, its ToggleView selects '{toggle.SelectedItem}'");
// The toggle was the only popup pushed, so removing the top one leaves 0.
await popups.RemovePopupAsync();
Console.WriteLine($"RemovePopupAsync: {PopupNavigation.Instance.PopupStack.Count} popups");

var configuration = provider.GetRequiredService<IConfigurationService>();
// Until a value is stored, GetConfiguration gives the key's default of 5.
var volume = new ConfigurationKey<int>("volume", 5);
// The handler is attached before the write, so the change to 8 is printed.
configuration.ConfigurationChanged += (sender, e) => Console.WriteLine($"ConfigurationChanged: {e.Id} = {e.Value}");
await configuration.SetConfiguration(volume, 8);
Console.WriteLine($"GetConfiguration: volume = {await configuration.GetConfiguration(volume)}");

Console.WriteLine($"EnsureBluetoothPermissionAsync: {await provider.GetRequiredService<IAppPermissions>().EnsureBluetoothPermissionAsync()}");

var device = provider.GetRequiredService<IDeviceInformationService>();
// Width, height and density come straight from the DisplayInfo given at registration: 720, 1280
// and 2.
Console.WriteLine($"Display: {device.GetDeviceWidth()} x {device.GetDeviceHeight()} at density {device.GetDeviceMainDisplayDensity()}, small device: {device.IsSmallDevice()}");

// The connectivity was set to NetworkAccess.Internet, which the watchdog reports as connected, so
// this prints True.
Console.WriteLine($"IsInternetConnected: {await provider.GetRequiredService<IInternetConnectivityWatchdog>().IsInternetConnected()}");

// The task is awaited, so the action has run, or its exception has surfaced, before the program
// ends.
await provider.GetRequiredService<IUiThreadService>().ExecuteOnUiThread(() => Console.WriteLine("ExecuteOnUiThread: ran the action"));

class HomePage : ContentPage
{
}

class DetailPage : ContentPage
{
}

class DetailViewModel : INavigatedAware
{
    public object Greeting { get; private set; }

    /// <summary>
    /// NavigationParameters is a Dictionary, so reading a missing "greeting" key would throw
    /// KeyNotFoundException.
    /// </summary>
    public void OnNavigatedTo(INavigationParameters parameters)
    {
        Greeting = parameters["greeting"];
    }
}

/// <summary>
/// Registered with "detail", so each navigation there gets a new DetailViewModel.
/// </summary>
class DetailViewModelFactory : IViewModelFactory
{
    public Task<object> CreateViewModel(string viewPath)
    {
        return Task.FromResult<object>(new DetailViewModel());
    }
}
