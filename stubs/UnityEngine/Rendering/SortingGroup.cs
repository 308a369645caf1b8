// Stand-in for UnityEngine.Rendering.SortingGroup: keeps its sorting layer and order.
namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        [SerializeField]
        private string m_SortingLayerName = "Default";
        [SerializeField]
        private int m_SortingOrder;

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
