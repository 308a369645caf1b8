// Stand-in for UnityEngine.EventSystems.UIBehaviour (base of every UI component) and BaseRaycaster.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class BaseRaycaster : UIBehaviour
    {
    }
}
