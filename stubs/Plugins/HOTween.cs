// Stands in for the HOTween tweening library: only its namespaces, which some scripts import with
// `using` and never use; each needs one type to exist.
namespace Holoville.HOTween
{
	public static class HOTween { }
}

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate { }
}

namespace Holoville.HOTween.Core.Easing
{
	public static class Linear { }
}
