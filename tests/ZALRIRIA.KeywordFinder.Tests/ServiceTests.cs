using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZALRIRIA.KeywordFinder.Contracts;
using ZALRIRIA.KeywordFinder.Helpers;
using ZALRIRIA.KeywordFinder.Services;
using ZALRIRIA.KeywordFinder.ViewModels;

namespace ZALRIRIA.KeywordFinder.Tests
{
    public class ServiceTests
    {
        private static readonly string[] EbaySuggestions =
        {
            "ebay", "ebay account", "ebay app", "ebay auction", "ebay buyer protection",
            "ebay customer service", "ebay deals", "ebay electronics", "ebay fees", "ebay gift card",
        };

        private static readonly string[] EbayMSuggestions =
        {
            "ebay motors", "ebay motors cars", "ebay motors parts", "ebay motors trucks", "ebay motors motorcycles",
        };

        public ServiceTests()
        {
            TestSettings.UseNewFile();
            TestServers.Use();
        }

        [Fact]
        public async Task ResearchAsksForEveryVariantInOrderWithoutDuplicates()
        {
            SettingsHelper.UseSuffixes = true;
            SettingsHelper.Suffixes = "m mo";
            SettingsHelper.UsePrefixes = true;
            SettingsHelper.Prefixes = "best";
            SettingsHelper.Language = "de";
            SettingsHelper.Country = "at";
            var service = new SuggestionService();

            // With suffixes "m mo" and prefix "best", the variants are asked in the order keyword,
            // keyword plus each suffix, then each prefix plus keyword.
            var suggestions = await service.GetItemsAsync("ebay", CancellationToken.None);

            // Worked through: "ebay" gives 10, "ebay m" gives 5, "ebay mo" repeats those 5 and
            // adds nothing, and "best ebay" gives none, so 15 keywords come back in first-seen
            // order.
            Assert.Equal(EbaySuggestions.Concat(EbayMSuggestions), suggestions.Select(s => s.Keyword));
            var requests = TestServers.Log.Text.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            // hl and gl carry the Language and Country settings on every request.
            Assert.Equal(new[] { "ebay", "ebay m", "ebay mo", "best ebay" }.Select(q => $"suggest q={q} hl=de gl=at"), requests);
            Assert.Empty(await service.GetItemsAsync("", CancellationToken.None));
        }

        [Fact]
        public async Task CustomSearchGivesTheSuggestionsOfTheKeywordAlone()
        {
            SettingsHelper.UseSuffixes = true;
            ICustomSearchService service = new SuggestionService();

            // Even with suffixes switched on, a custom search asks only for the keyword itself.
            Assert.Equal(EbayMSuggestions, await service.GetSearchResults("ebay m"));
        }

        [Fact]
        public async Task StopKeepsWhatCameSoFarAndTheNextSearchWorks()
        {
            SettingsHelper.UseSuffixes = true;
            SettingsHelper.Suffixes = "m s";
            var service = new SuggestionService();
            var viewModel = new SuggestionsPageViewModel(null, null, null, service, service, null) { Keyword = "ebay" };
            Assert.True(viewModel.IsNotBusy);
            // OnLine fires on the server's thread when it prints the first suggest request, so
            // Stop is executed while the load is still running.
            TestServers.Log.OnLine = line => viewModel.CancelLoadSuggestionsCommand.Execute(null);

            await viewModel.LoadSuggestionsAsync();

            Assert.Equal(EbaySuggestions, viewModel.Suggestions.Select(s => s.Keyword));
            // Only the first request ever reached the server, and the ten results it returned are
            // kept.
            Assert.Single(TestServers.Log.Text.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
            TestServers.Log.OnLine = null;
            await viewModel.LoadSuggestionsAsync();
            // After the stop, a new load still works: the 19 results are the ten for ebay, the
            // five for "ebay m", and four more from the other variants.
            Assert.Equal(EbaySuggestions.Length + EbayMSuggestions.Length + 4, viewModel.Suggestions.Count);
        }

        [Fact]
        public void RandomKeywordsComeFromTheDownloadedList()
        {
            var service = new KeywordRandomizeService();

            Assert.Equal(15, KeywordRandomizeService.RandomKeywords.Count);
            Assert.Contains("Where Can I", KeywordRandomizeService.RandomKeywords);
            Assert.Contains(service.GetRandomKeyword(), KeywordRandomizeService.RandomKeywords);

            // A server that answers 200 with an empty body keeps the list there was.
            var emptyServer = new TcpListener(IPAddress.Loopback, 0);
            emptyServer.Start();
            Task.Run(() =>
            {
                using (var client = emptyServer.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    stream.Read(new byte[4096], 0, 4096);
                    stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"));
                }
            });
            Environment.SetEnvironmentVariable("KEYWORDS_SERVER_URL", $"http://127.0.0.1:{((IPEndPoint)emptyServer.LocalEndpoint).Port}");
            service = new KeywordRandomizeService();
            emptyServer.Stop();
            // An empty download leaves the static list as it was: still 15 entries, and random
            // picks still come from it.
            Assert.Equal(15, KeywordRandomizeService.RandomKeywords.Count);
            Assert.Contains(service.GetRandomKeyword(), KeywordRandomizeService.RandomKeywords);
        }

        [Fact]
        public async Task ContactMailsReportWhetherTheServerTookThem()
        {
            var service = new ContactService();

            Assert.True(await service.SendGettingStartedEmail("user@example.com"));
            Assert.True(await service.SendCustomerReview("Ann", "ann@example.com", "Great app"));
            Assert.Contains("email=user@example.com", TestServers.Log.Text);
            Assert.False(await service.SendCustomerReview("Ann", "ann@example.com", ""));

            // Port 1 on loopback is expected to refuse the connection, and a failed connection
            // gives false rather than an exception.
            Environment.SetEnvironmentVariable("KEYWORDS_SERVER_URL", "http://127.0.0.1:1");
            Assert.False(await service.SendGettingStartedEmail("user@example.com"));
        }
    }
}
