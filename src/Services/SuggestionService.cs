/*
 * Fetches autocomplete phrases for a keyword from a suggestion endpoint, optionally widening the
 * search with prefix and suffix variants taken from SettingsHelper. GetItemsAsync builds a list of
 * seed queries, fetches each one in order, then merges the results and removes duplicates.
 * GetSearchResults queries only the bare keyword. FetchSuggestions builds the request from the
 * language and country settings, cuts the suggestion array out of the response text with a regular
 * expression, and deserializes it.
 */
using ZALRIRIA.KeywordFinder.Contracts;
using ZALRIRIA.KeywordFinder.Helpers;
using ZALRIRIA.KeywordFinder.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace ZALRIRIA.KeywordFinder.Services
{
    public class SuggestionService : ISuggestionService, ICustomSearchService
    {
        /// <summary>
        /// This is evaluated on every request, and the environment variable replaces the default
        /// host when it is set.
        /// </summary>
        private static string SUGGESTION_URL => Environment.GetEnvironmentVariable("SUGGESTION_URL") ?? "https://suggestqueries.google.com";
        
        public async Task Initialize()
        {
            try
            {
                // This sends one throwaway query, and any failure is swallowed by the empty catch.
                await FetchSuggestions("test");
            }
            catch (Exception) { }
        }

        public async Task<IEnumerable<Suggestion>> GetItemsAsync(string keyword, CancellationToken cancelToken)
        {
            try
            {
                IEnumerable<string> suggestions = new List<string>();

                // A null or empty keyword makes no requests and falls through to the empty result.
                if (!string.IsNullOrEmpty(keyword))
                {
                    IList<string> seeds = new List<string>();

                    seeds.Add(keyword);

                    if (SettingsHelper.UseSuffixes && !string.IsNullOrEmpty(SettingsHelper.Suffixes))
                    {
                        // The suffixes are split on single spaces. For example, "for app" with the
                        // keyword "shoes" gives the seeds "shoes", "shoes for" and "shoes app". A
                        // double space yields a seed ending in a space.
                        var suffixes = SettingsHelper.Suffixes.Split(' ');

                        foreach (var suffix in suffixes)
                        {
                            seeds.Add($"{keyword} {suffix}");
                        }
                    }

                    if (SettingsHelper.UsePrefixes && !string.IsNullOrEmpty(SettingsHelper.Prefixes))
                    {
                        var prefixes = SettingsHelper.Prefixes.Split(' ');

                        foreach (var prefix in prefixes)
                        {
                            // Prefix variants are added after all suffix variants, and the seeds
                            // are queried in that order.
                            seeds.Add($"{prefix} {keyword}");
                        }
                    }

                    foreach (var seed in seeds)
                    {
                        // Cancellation is checked only between requests. Breaking out still
                        // returns whatever was gathered so far.
                        if (cancelToken.IsCancellationRequested)
                            break;

                        var result = await FetchSuggestions(seed);

                        if (result.Item1)
                        {
                            // Concat is deferred, so nothing is copied here; the chain is
                            // enumerated later.
                            suggestions = suggestions.Concat(result.Item2);
                        }
                        else
                        {
                            return Enumerable.Empty<Suggestion>();
                        }
                    }

                    // Distinct keeps the first occurrence of each phrase. Select is deferred, so
                    // every enumeration by the caller creates new Suggestion objects with new ids.
                    return suggestions.Distinct().Select(s => new Suggestion(s));
                }
            }
            catch (TaskCanceledException) {}
            catch (Exception) { }

            return Enumerable.Empty<Suggestion>();
        }

        /// <summary>
        /// The phrases suggested for this one keyword, without prefix or suffix variants.
        /// </summary>
        public async Task<IEnumerable<string>> GetSearchResults(string keyword)
        {
            // Nothing is caught here, so network and parse errors reach the caller.
            return (await FetchSuggestions(keyword)).Item2;
        }

        private async Task<Tuple<bool, IEnumerable<string>>> FetchSuggestions(string keyword)
        {
            // The stripped keyword is used both in the URL and in the regex lookbehind.
            keyword = keyword.Replace("'", string.Empty);

            using (var httpClient = new HttpClient())
            {
                // Only the keyword is URL-encoded; the language and country values are inserted as
                // they are.
                var requestUrl = SUGGESTION_URL +
                      "/complete/search?client=chrome&hl=" + SettingsHelper.Language +
                      "&gl=" + SettingsHelper.Country +
                      "&callback=?&q=" + WebUtility.UrlEncode(keyword);

                // The status code is not checked, so the body is searched whatever the response
                // was.
                var response = await httpClient.GetAsync(requestUrl);
                var content = await response.Content.ReadAsStringAsync();

                // Finds the first JSON array that comes right after the echoed query and a comma.
                // Quoted strings are skipped whole, so a suggestion that contains ] stays in it.
                var match = Regex.Match(content, "(?<=\"" + Regex.Escape(keyword) + "\",)" + @"\[(?:""(?:[^""\\]|\\.)*""|[^""\]])*\]");
                
                IEnumerable<string> suggestions;

                // No match and an empty array both give an empty sequence.
                if (match.Success && match.Value != "[]")
                {
                    suggestions = JsonConvert.DeserializeObject<string[]>(match.Value);
                }
                else
                {
                    suggestions = Enumerable.Empty<string>();
                }

                return new Tuple<bool, IEnumerable<string>>(true, suggestions);
            }
        }
    }
}
