// Stand-in for the HOTween tween library (Holoville.HOTween), which NuGet doesn't serve: HeadShot
// imports its namespace and calls nothing of it. A namespace is only seen from another assembly
// through a type, so it holds the library's main class, empty.
namespace Holoville.HOTween
{
	public static class HOTween { }
}
