/*
 * Holds an XML-serializable list of description entries, each with a name, a length and a
 * description stored as attributes. The copy constructors duplicate the list and every entry, so a
 * copy shares no entries with its source.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace CytaDor.Language.BacLanguage.StorageObjects
{
    [XmlRoot("Description", Namespace = "", IsNullable = false)]
    public class LanguageDescription
    {
        /// <summary>
        /// With [XmlElement] on the list, each entry is written as a repeated Descriptions element
        /// directly under the root, with no wrapper element.
        /// </summary>
        [XmlElement]
        public List<LanguageDescriptionObject> Descriptions { get; set; } = new List<LanguageDescriptionObject>();

        public LanguageDescription()
        {
        }

        /// <summary>
        /// Replaces the default empty list with copies of the source's entries, made one by one.
        /// </summary>
        public LanguageDescription(LanguageDescription clone)
        {
            Descriptions = new List<LanguageDescriptionObject>();
            foreach (var dObj in clone.Descriptions)
            {
                Descriptions.Add(new LanguageDescriptionObject(dObj));
            }
        }

        public void Clear()
        {
            Descriptions.Clear();
        }

        public void Add(LanguageDescriptionObject obj)
        {
            Descriptions.Add(obj);
        }
    }


    public class LanguageDescriptionObject
    {
        public LanguageDescriptionObject()
        {
        }

        public LanguageDescriptionObject(LanguageDescriptionObject clone)
        {
            Name = clone.Name == null ? null : string.Copy(clone.Name);
            Description = clone.Description == null ? null : string.Copy(clone.Description);
            Length = clone.Length;
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public int Length { get; set; }

        [XmlAttribute]
        public string Description { get; set; }
    }
}
