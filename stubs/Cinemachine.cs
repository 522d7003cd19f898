// Stand-in for Cinemachine: the virtual camera the game moves and zooms. It keeps its position and
// lens; nothing is rendered. A plain replacement written for this project; it is not Cinemachine.
namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour
    {
        public LensSettings m_Lens;
    }
}
