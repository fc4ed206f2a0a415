// Stand-ins: namespaces that the scripts name but call nothing from.
namespace UnityEngine.SceneManagement
{
}

namespace Michsky.UI.ModernUIPack
{
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
}
