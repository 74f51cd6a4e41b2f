// Stand-ins for namespaces that the scripts name in using lines only: Unity's scene management and
// standard assets' cross-platform input, and the Boomlagoon JSON asset.
namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.CrossPlatformInput
{
}

namespace Boomlagoon.JSON
{
}
