// Stand-in for Unity's UI namespace, which the game's files import but do not use.
namespace UnityEngine.UI
{
	class Text
	{
	}
}
