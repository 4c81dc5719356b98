using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Lanvania.Common.Util
{
    /// <summary>
    /// Class that handles serialization for Dictionary<string, string>. This class is required
    /// to handle serialization since Dictionaries are not natively supported by .NET serialization.
    /// This class will write Dictionary data to an XML that will validate with the .xsd file.
    /// </summary>
    [XmlRoot("dictionary", Namespace = "http://www.vendor.example/xml/serialization")]
    public class SerializableDictionary : Dictionary<string, string>, IXmlSerializable
    {
        /// <summary>
        /// Write the key value pair as a key and a value node in the XML file for serialization.
        /// </summary>
        /// <param name="w">The XML tree that we are to write data on.</param>
        public void WriteXml(XmlWriter w)
        {
            // Each entry becomes an item element holding key and value elements, in dictionary
            // enumeration order.
            foreach(string key in this.Keys)
            {
                w.WriteStartElement("item");
                w.WriteElementString("key", key);
                w.WriteElementString("value", this[key]);
                w.WriteEndElement();
            }
        }

        /// <summary>
        /// Read in key value pairs based on the input from the XML tree. It returns a
        /// Disctionary<string, string> with the given mappings.
        /// </summary>
        /// <param name="r">The XML tree that contains the serialized data.</param>
        public void ReadXml(XmlReader r)
        {
            // An empty element has no end tag, so consume it and stop.
            if(r.IsEmptyElement)
            {
                r.Read();
                return;
            }
            
            // Moves past the dictionary's start tag to the first item.
            r.Read();

            // Loops until the dictionary's closing tag.
            while(r.NodeType != XmlNodeType.EndElement)
            {
                // Key and value are read by position, not by element name.
                r.ReadStartElement("item");
                string key = r.ReadElementContentAsString();
                string val = r.ReadElementContentAsString();
                // A duplicate key makes Add throw, which aborts the read.
                this.Add(key, val);
                r.ReadEndElement();
                // Skips whitespace so the loop condition sees the next item or the closing tag.
                r.MoveToContent();
            }
            // Recover the tree to the previous parent state.
            r.ReadEndElement();
        }
        
        /// <summary>
        /// Inherited but not explicitly defined to address FXCop concerns.
        /// </summary>
        /// <returns>Returns a null value.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
