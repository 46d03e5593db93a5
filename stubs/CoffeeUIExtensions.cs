// Stand-in for the Coffee UI extensions (namespace Coffee.UIExtensions): PanelDiscipleToolTip names the
// namespace and calls none of its members. A namespace reaches other assemblies only through a type.
namespace Coffee.UIExtensions
{
	public class UIEffect
	{
	}
}
