// Stand-in for DOTween's namespace DG.Tweening: ModifierInfo.cs names it (using DG.Tweening;) but
// calls none of its members. A namespace reaches other assemblies only through a type in it, so the
// DOTween class is here without members.
namespace DG.Tweening
{
	public static class DOTween
	{
	}
}
