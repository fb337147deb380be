namespace ZALRIRIA.KeywordFinder.Models
{
    /// <summary>
    /// Two languages are equal when their Short codes are equal. Full is used only for display.
    /// </summary>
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
            // The cast throws for a non-Language argument. A null Short throws as well.
            return Short.Equals(((Language)obj).Short);
        }

        public override int GetHashCode()
        {
            return Short.GetHashCode();
        }

        public override string ToString()
        {
            return Full;
        }
    }
}
