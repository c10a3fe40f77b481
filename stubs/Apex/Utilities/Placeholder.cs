// Stand-in for the utility-AI library's helpers namespace (Apex.Utilities): the project only imports it.
namespace Apex.Utilities
{
	internal static class Placeholder { }
}
