using AvertSleep;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// The values are CMy's constants, shared with the code.
[assembly: AssemblyTitle(CMy.Title)]
[assembly: AssemblyDescription(CMy.Description)]
[assembly: AssemblyConfiguration(CMy.Configuration)]
[assembly: AssemblyCompany(CMy.Company)]
[assembly: AssemblyProduct(CMy.Product)]
[assembly: AssemblyCopyright(CMy.Copyright)]
[assembly: AssemblyTrademark(CMy.Trademark)]
[assembly: AssemblyCulture(CMy.Culture)]
[assembly: ComVisible(false)]
[assembly: Guid(CMy.Guid)]
[assembly: AssemblyVersion(CMy.Version)]
[assembly: AssemblyFileVersion(CMy.Version)]
[assembly: InternalsVisibleTo("AvertSleep.Tests")]
