// Stand-in for UnityEngine.TextAsset: the text of a file under the Resources folder.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_Bytes = new byte[0];

        public TextAsset()
        {
        }

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); }
        }
    }
}
