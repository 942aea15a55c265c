/*
 * Base for table rows: an integer ID and a Name, which XmlSerializer reads from the attributes
 * "ID" and "Name".
 */
using System.Xml.Serialization;

namespace Shared.Table
{
    public class BaseProperty
    {
        private int m_id;
        private string m_name;

        [XmlAttribute(AttributeName = "ID")]
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        [XmlAttribute(AttributeName = "Name")]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
    }
}
