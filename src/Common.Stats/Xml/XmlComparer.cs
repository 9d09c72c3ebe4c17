/*
 * Holds two XML strings, an old one and a new one, both defaulting to empty.
 */
namespace Common.Stats.Xml
{
    public class XmlComparer
    {
        public string Xml { get; set; } = string.Empty;

        public string NewXml { get; set; } = string.Empty;
    }
}
