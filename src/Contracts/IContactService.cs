/*
 * Contract for two asynchronous sends, each returning a bool result for the caller.
 */
using System.Threading.Tasks;

namespace ZALRIRIA.KeywordFinder.Contracts
{
    public interface IContactService
    {
        Task<bool> SendGettingStartedEmail(string email);
        Task<bool> SendCustomerReview(string name, string email, string message);
    }
}
