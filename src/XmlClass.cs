/*
 * Static helpers that parse XML text into a document, read elements by tag name anywhere in it, or
 * load the XML into a DataSet and return one of its tables.
 */
using System.Data;
using System.IO;
using System.Xml;

namespace prisatra
{
    public sealed class XmlClass
    {
        public static XmlDocument getXmlDoc(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        public static string getNodeValue(string name, XmlDocument doc)
        {
            XmlNodeList nodes = doc.GetElementsByTagName(name);

            // A missing element reads as an empty string rather than null, so callers cannot tell
            // it from an element that is present but empty.
            if (nodes.Count == 0)
            {
                return string.Empty;
            }

            // Only the first match in document order counts, and InnerText joins the text of all
            // its descendants.
            return nodes[0].InnerText;
        }

        public static XmlNodeList getNodeList(string name, XmlDocument doc)
        {
            return doc.GetElementsByTagName(name);
        }

        public static DataTable ToDataTable(string xml, int index)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new StringReader(xml));
            // The XML is inferred into as many tables as its structure gives, and index picks one
            // of them; an index past the last table read throws.
            return ds.Tables[index];
        }
    }
}
