using System.Runtime.CompilerServices;

[assembly:InternalsVisibleTo("ZALRIRIA.KeywordFinder.Tests")]
