/*
 * Pairs a short code with a display name. Equality and hashing use only Short, so two languages
 * with the same code but different names are equal, and ToString gives the name.
 */
namespace ZALRIRIA.KeywordFinder.Models
{
    public class Language
    {
        public Language(string shortName, string fullName)
        {
            Short = shortName;
            Full = fullName;
        }

        public string Short { get; set; }
        public string Full { get; set; }
        
        public override bool Equals(object obj)
        {
            // Null or another type is not equal. A null Short throws.
            return obj is Language language && Short.Equals(language.Short);
        }

        public override int GetHashCode()
        {
            // The hash uses Short alone to stay consistent with Equals, so a null Short throws
            // here as well.
            return Short.GetHashCode();
        }

        public override string ToString()
        {
            return Full;
        }
    }
}
