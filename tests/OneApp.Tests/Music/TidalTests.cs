using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Authentication;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Helpers;
using OneApp.PageModels.Music;
using OneApp.Services;
using OneApp.SharedPlatforms.Services.RalvinexMediaManager;
using OneApp.Sources.Radio.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Sources.Tidal;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Constants;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Utilities;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.Music;

/// <summary>TIDAL sign-in (login page, code with PKCE verifier, the cloud's token), subscription, search and My collection, with the TIDAL stand-in.</summary>
[Collection(AppJoin.Globals)]
public class TidalTests
{
    [Fact]
    public async Task SigningInOnTheLoginPageGivesTheAppATokenThatSearchesTheCatalogueWithoutASubscriptionAndFillsMyCollection()
    {
        using var service = Stub.Start("TidalApi", "TIDAL stand-in on");
        Environment.SetEnvironmentVariable("ONEAPP_TIDAL_AUTH_URL", service.Url + "/v1");
        Environment.SetEnvironmentVariable("ONEAPP_TIDAL_API_URL", service.Url);
        Environment.SetEnvironmentVariable("ONEAPP_TIDAL_LOGIN_URL", service.Url + "/authorize");
        using var app = new AppJoin();
        Assert.Null((await app.Get<IAuthenticationManager>().SignInAsync(AppJoin.TestEmail, AppJoin.TestPassword)).ErrorMessage);

        await app.Get<IAccountManager>().InitializeCachesFromCloud();

        // Each sign-in attempt has its own code challenge; the code is exchanged with the latest attempt's verifier.
        var signIn = new TidalSignInProvider(app.Get<IAccountManager>());
        var earlierChallenge = CodeChallenge(signIn.SignInUrl);
        var challenge = CodeChallenge(signIn.SignInUrl);
        Assert.NotEqual(earlierChallenge, challenge);

        // The browser: the login page, with the challenge of the app's sign-in URL, signed in, redirects to the app's link with a code.
        using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        var signedIn = await browser.PostAsync(TidalApiUrls.LoginBaseUrl, new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["client_id"] = TidalConstants.TidalClientId, ["code_challenge"] = challenge,
            ["code_challenge_method"] = "S256", ["redirect_uri"] = UniversalLinkIdentifiers.TidalRedirectUrl, ["response_type"] = "code",
            ["username"] = "tidal.user@oneapp.test", ["password"] = "Passw0rd!",
        }));
        var code = Regex.Match(signedIn.Headers.Location!.ToString(), "code=([0-9a-f]+)").Groups[1].Value;

        var tidal = app.Get<ITidalApi>();
        Assert.True(await tidal.Authentication.SignInAsync(code));

        Assert.Equal("190001", tidal.Identity.UserId);
        Assert.Equal(TidalSubscriptionTypesEnum.NoActiveSubscription, (await tidal.Authentication.GetSubscriptionInfoAsync()).Type);
        var found = await tidal.Search.SearchContentAsync("night train");
        Assert.Equal("Night Train", Assert.Single(found!.Tracks.Items).Title);

        // My collection: the Tracks and Albums entries open their lists with FavouriteTracks and FavouriteAlbums.
        var favourites = app.Get<INewMusicManager>().TidalMusicManager.FavouriteManager;
        var retriever = ActivatorUtilities.CreateInstance<MediaContentRetriever>(app.Services);
        found = await tidal.Search.SearchContentAsync("harbour");
        var track = new AppTidalTrack(found!.Tracks.Items[0]);
        Assert.True(await favourites.SetItemAsFavouriteAsync(track));
        Assert.True(await favourites.SetItemAsFavouriteAsync(new AppTidalAlbum(found.Albums.Items[0])));
        Assert.Equal("5001", Assert.Single(await retriever.GetItemsFromApiAsync(MediaDataTypesEnum.FavouriteTracks, null, true)).Id);
        Assert.Equal("4001", Assert.Single(await retriever.GetItemsFromApiAsync(MediaDataTypesEnum.FavouriteAlbums, null, true)).Id);
        Assert.True(await favourites.RemoveItemFromFavouritesAsync(track));
        Assert.Empty(await retriever.GetItemsFromApiAsync(MediaDataTypesEnum.FavouriteTracks, null, true));
    }

    private static string CodeChallenge(string signInUrl) => Regex.Match(signInUrl, "code_challenge=([^&]+)").Groups[1].Value;

    [Fact]
    public async Task TheSearchPageFollowsWhatPlaysAgainWhenItIsShownAgain()
    {
        DeezerTests.Shown.Listening = 0;
        var page = new TidalSearchPageViewModel(null!, null!, DispatchProxy.Create<IAppManagers, DeezerTests.Shown>(), DispatchProxy.Create<IAppServices, DeezerTests.Shown>(),
            null!, DispatchProxy.Create<INewMusicManager, DeezerTests.Shown>(), new TinyMessengerHub());

        await page.LoadAsync();
        // An album opened from the results, then back to the search page.
        await page.UnloadAsync();
        await page.LoadAsync();

        Assert.Equal(1, DeezerTests.Shown.Listening);
    }

    [Fact]
    public void TheLoginPagesRedirectIsTakenAsTheSignedInAppLink()
    {
        var handler = new TidalDeepLinkHandler(null!, new TinyMessengerHub(), null!, null!);

        Assert.True(handler.IsValidAppLink(UniversalLinkIdentifiers.TidalRedirectUrl + "?code=abc"));
    }
}

/// <summary>Runs alone: the phone has one media session, and a portable product's playback switches it meanwhile.</summary>
[CollectionDefinition(nameof(PhonePlayerTests), DisableParallelization = true)]
[Collection(nameof(PhonePlayerTests))]
public class PhonePlayerTests
{
    /// <summary>A track played next on the phone after its queue was cleared is queued, as the only track.</summary>
    [Fact]
    public async Task ATrackPlayedNextAfterTheQueueWasClearedIsQueued()
    {
        using var app = new AppJoin();
        TelveRoer.InitResources(app.Get<ITidalApi>(), app.Get<IAppServices>().Notification, PlatformType.Mobile, app.Get<INewMusicManager>(), app.Get<IRadioService>(), app.Get<CoreDeviceInformation>());
        // As after playing on the phone: its player started, in a music session.
        await TelveRoer.Player.PlayAsync([]);
        MediaManagerSession.Instance.SwitchToMusicSession();
        TelveRoer.Player.ClearQueue();

        // With its playback address known, as the player of an app started earlier in this process cannot fetch one.
        await TelveRoer.Player.InsertTrackAsNextAsync(new TelveRoerTrackInfo(TelveRoerContentSupplierTypesEnum.Tidal, null) { PlaybackUrl = "http://127.0.0.1/track.flac" });

        Assert.Single(TelveRoer.Player.GetPlayQueue());
    }
}

/// <summary>A stand-in from stubs/ started as its own process on a free port of 127.0.0.1; killed when disposed.</summary>
public sealed class Stub : IDisposable
{
    private readonly Process _process;

    private Stub(Process process, string url)
    {
        _process = process;
        Url = url;
    }

    public string Url { get; }

    public static Stub Start(string name, string banner, params string[] args)
    {
        var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
        var root = bin;
        while (!Directory.Exists(Path.Combine(root.FullName, "stubs", name)))
        {
            root = root.Parent!;
        }
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(root.FullName, "stubs", name, "bin", bin.Parent!.Name, bin.Name, name + ".dll"));
        foreach (var arg in new[] { "--urls", "http://127.0.0.1:0" }.Concat(args))
        {
            start.ArgumentList.Add(arg);
        }
        var process = Process.Start(start)!;
        string? line;
        while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains(banner))
        {
        }
        return new Stub(process, Regex.Match(line ?? "", @"http://127\.0\.0\.1:\d+").Value);
    }

    public void Dispose()
    {
        _process.Kill(entireProcessTree: true);
        _process.Dispose();
    }
}
