// Stand-in for the tweening library's namespace (DG.Tweening): the project imports it and calls nothing.
namespace DG.Tweening
{
	internal static class Placeholder { }
}
