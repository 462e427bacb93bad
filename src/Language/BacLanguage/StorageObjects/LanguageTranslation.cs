/*
 * Holds an XML-serializable language: a named list of translations, each with a name, text,
 * translator's description and alternative texts. The copy constructors, Add and
 * GetAlternativeTranslations all work on copies, so entries passed in or handed out are not shared
 * with the stored list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace CytaDor.Language.BacLanguage.StorageObjects
{
    [XmlRoot("Language", Namespace = "", IsNullable = false)]
    public class LanguageTranslation
    {
        /// <summary>
        /// A translation's position in this list is the string id that BacLanguageTransmission uses
        /// when answering the unit.
        /// </summary>
        [XmlElement]
        public List<Translation> Translations { get; set; } = new List<Translation>();

        public LanguageTranslation() 
        {
        }
        
        public LanguageTranslation(LanguageTranslation clone)
        {
            Name = clone.Name == null ? null : string.Copy(clone.Name);
            Translations = new List<Translation>();
            foreach (var t  in clone.Translations)
            {
                Translations.Add(new Translation(t));
            }
        }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Stores a copy, so later changes to t do not affect this list.
        /// </summary>
        public void Add(Translation t)
        {
            Translations.Add(new Translation(t));
        }

        /// <summary>
        /// Lazy: the filter runs when enumeration starts and yields copies of the entries that have
        /// at least one alternative text. A null AlternativeText counts as none.
        /// </summary>
        public IEnumerable<Translation> GetAlternativeTranslations()
        {
            foreach (var t in Translations.FindAll(t => t.AlternativeText?.Count > 0))
            {
                yield return new Translation(t);
            }
        }

    }

    public class Translation
    {
        public Translation()
        {
            // Only Name gets a default; Text and TranslatorsDescription start as null.
            Name = "";
        }

        public Translation(Translation clone)
        {
            Name = clone.Name == null ? null : string.Copy(clone.Name);
            Text = clone.Text == null ? null : string.Copy(clone.Text);
            TranslatorsDescription = clone.TranslatorsDescription == null ? null : string.Copy(clone.TranslatorsDescription);
            AlternativeText = new List<string>();
            foreach (var t in clone.AlternativeText)
            {
                AlternativeText.Add(string.Copy(t));
            }
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Text { get; set; }

        [XmlAttribute]
        public string TranslatorsDescription { get; set; }

        [XmlElement]
        public List<String> AlternativeText { get; set; } = new List<String>();
    }

}
