/*
 * Posts contact form fields as URL-encoded form data to the keywords server and reduces the
 * outcome to a bool. The result is true only for a success status, and false for an error status
 * or for any exception, including a network failure.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ZALRIRIA.KeywordFinder.Contracts;

namespace ZALRIRIA.KeywordFinder.Services
{
    /// <summary>
    /// Sends the contact e-mails through the keywords server, which mails them on. A request that
    /// fails or is refused reports false.
    /// </summary>
    public class ContactService : IContactService
    {
        /// <summary>
        /// The value is read on each access, so setting the environment variable changes the server
        /// without a rebuild. With the variable unset, the fixed address is used.
        /// </summary>
        internal static string KEYWORDS_SERVER_URL => Environment.GetEnvironmentVariable("KEYWORDS_SERVER_URL") ?? "https://keywords.example";

        public Task<bool> SendGettingStartedEmail(string email)
        {
            return PostAsync("/kwapp/getting-started", new Dictionary<string, string> { { "email", email } });
        }

        public Task<bool> SendCustomerReview(string name, string email, string message)
        {
            return PostAsync("/kwapp/review", new Dictionary<string, string> { { "name", name }, { "email", email }, { "message", message } });
        }

        private async Task<bool> PostAsync(string path, IDictionary<string, string> fields)
        {
            try
            {
                // A new HttpClient is made for each request and disposed once the post completes.
                using (var httpClient = new HttpClient())
                {
                    var response = await httpClient.PostAsync(KEYWORDS_SERVER_URL + path, new FormUrlEncodedContent(fields));
                    return response.IsSuccessStatusCode;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
