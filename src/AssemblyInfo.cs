using System.Reflection;
using System.Runtime.InteropServices;

[assembly: ComVisibleAttribute(false)]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyFileVersion("1.0.0")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyTitle("ZALRIRIA.KeywordFinder.View")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyVersion("1.0.0")]
