/*
 * Contract that asynchronously returns a sequence of result strings for one keyword.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZALRIRIA.KeywordFinder.Contracts
{
    public interface ICustomSearchService
    {
        Task<IEnumerable<string>> GetSearchResults(string keyword);
    }
}
