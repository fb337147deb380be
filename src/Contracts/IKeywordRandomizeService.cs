/*
 * Contract for a service that synchronously produces a single keyword string.
 */
namespace ZALRIRIA.KeywordFinder.Contracts
{
    public interface IKeywordRandomizeService
    {
        string GetRandomKeyword();
    }
}
