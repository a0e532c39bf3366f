/*
 * Typed reads and writes of XML attributes. Every reader fetches the raw text through the private
 * overload, which gives null for a missing attribute, then hands it with the caller's default to a
 * Utils parser. int values are parsed by Str2Int and written with ToString, while uint and UIntPtr
 * values go through Hex2Int and Int2Hex.
 */
using System.Xml;

namespace System
{
    //
    // Чтение и запись атрибутов XML со значением по умолчанию
    //
    static class XML
    {
        /// <summary>
        /// The attribute's text, or null when the node lacks it.
        /// </summary>
        static string GetAttr(XmlNode node, string name)
        {
            XmlAttribute attr = node.Attributes[name];
            return null == attr ? null : attr.Value;
        }

        public static int GetAttr(XmlNode node, string name, int def)
        {
            return Utils.Str2Int(GetAttr(node, name), def);
        }
        public static uint GetAttr(XmlNode node, string name, uint def)
        {
            return Utils.Hex2Int(GetAttr(node, name), def);
        }
        public static UIntPtr GetAttr(XmlNode node, string name, UIntPtr def)
        {
            // The UIntPtr default is turned into a number by Utils.P2U for the parser, and the
            // parsed result is cast back.
            return (UIntPtr)Utils.Hex2Int(GetAttr(node, name), Utils.P2U(def));
        }
        public static string GetAttr(XmlNode node, string name, string def)
        {
            // Only a missing attribute gives def; one that is present but empty returns the empty
            // string.
            return GetAttr(node, name) ?? def;
        }

        public static void SetAttr(XmlElement node, string name, int value)
        {
            node.SetAttribute(name, value.ToString());
        }
        public static void SetAttr(XmlElement node, string name, uint value)
        {
            node.SetAttribute(name, Utils.Int2Hex(value));
        }
        public static void SetAttr(XmlElement node, string name, UIntPtr value)
        {
            node.SetAttribute(name, Utils.Int2Hex(value));
        }
        public static void SetAttr(XmlElement node, string name, string value)
        {
            node.SetAttribute(name, value);
        }
    }
}
