// Stand-ins for the two tween libraries whose namespaces the scripts name in a using and no more
// (Holoville.HOTween, DG.Tweening): one empty declaration each.
namespace Holoville.HOTween
{
    public class HOTween { }
}

namespace DG.Tweening
{
    public class DOTween { }
}
