/*
 * Contract for a single callback that receives exceptions to handle.
 */
using System;

namespace ZALRIRIA.KeywordFinder.Utils
{
    public interface IErrorHandler
    {
        void HandleError(Exception ex);
    }
}
