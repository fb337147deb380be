/*
 * Contract with an Initialize task and a cancellable GetItemsAsync that returns Suggestion items
 * for a keyword.
 */
using ZALRIRIA.KeywordFinder.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZALRIRIA.KeywordFinder.Contracts
{
    public interface ISuggestionService
    {
        Task Initialize();
        Task<IEnumerable<Suggestion>> GetItemsAsync(string keyword, CancellationToken cancelToken);
    }
}
