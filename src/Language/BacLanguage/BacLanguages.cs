using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using CytaDor.Utilities;
using System.Threading.Tasks;

namespace CytaDor.Language.BacLanguage
{
    class BacLanguages
    {
        const string _descriptionFileName = "description.xml";
        const string DefaultLanguageName = "eng_us";
        static FileInfo _descriptionInfo = null;
        static Dictionary<string, FileInfo> _languageFileInfo = new Dictionary<string, FileInfo>();
        static StorageObjects.LanguageDescription _description = null;
        static Dictionary<string, StorageObjects.LanguageTranslation> _translations = new Dictionary<string, StorageObjects.LanguageTranslation>();
        static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger(); // Log errors


        public List<string> GetLanguageNames()
        {
            List<string> languages = Directory.GetFiles(LordaDexPaths.BacLanguageFolder).Select(Path.GetFileName).ToList();
            // description.xml lives in the language folder but is not a language, so it is removed
            // from the list.
            languages.Remove(_descriptionFileName);

            // This strips ".xml" wherever it occurs in the name, not only at the end.
            return languages.Select(x => x.Replace(".xml", "")).ToList();

        }
        
        /// <summary>
        /// Checks for the existence of the supplied language
        /// </summary>
        /// <param name="language">the name of the language to check</param>
        /// <returns>true if the language file exists</returns>
        public bool LanguageFileExists(string language)
        {
            // This matches exact, case-sensitive file names without their extension.
            return GetLanguageNames().Contains(language);
        }

        /// <summary>
        /// Tries to open the default language and returns the translation if the file opens.
        /// </summary>
        /// <returns>returns a command object containing a list of all the default translations or an empty list if the operation fails.</returns>
        public async Task<StorageObjects.LanguageTranslation> LoadDefaultLanguageXml()
        {
            return await LoadLanguageXml(DefaultLanguageName);
        }

        /// <summary>
        /// Tries to open the and return the language from file
        /// </summary>
        /// <param name="language">The name of the language file.</param>
        /// <returns>returns a command object containing a list of all the selected translations or an empty list if the operation fails.</returns>
        public async Task<StorageObjects.LanguageTranslation> LoadLanguageXml(string language)
        {
            string path = Path.Combine(LordaDexPaths.BacLanguageFolder, language + ".xml");

            // A cached language is reused only while its file still exists and its write time
            // matches the one recorded at load. A changed or deleted file forces a reload.
            if (_translations.ContainsKey(language))
            {
                FileInfo info = new FileInfo(path);

                if (info.Exists && info.LastWriteTime == _languageFileInfo[language].LastWriteTime)
                    // no need to reload 
                    return new StorageObjects.LanguageTranslation(_translations[language]);
            }

            // The task is created cold and started explicitly, so the file read and
            // deserialization run on the thread pool instead of the caller's thread.
            Task<StorageObjects.LanguageTranslation> take = new Task<StorageObjects.LanguageTranslation>(() =>
            {
                StorageObjects.LanguageTranslation languageTranslation = null;
                XmlSerializer serializer = new XmlSerializer(typeof(StorageObjects.LanguageTranslation));

                try
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                        languageTranslation = (StorageObjects.LanguageTranslation)serializer.Deserialize(stream);
                    }
                }
                catch (Exception e)
                {
                    HandleFileOpenExeption(e);
                }

                //Replace all non latinLetters
                if (languageTranslation != null)
                {
                    foreach (StorageObjects.Translation translation in languageTranslation.Translations)
                    {
                        if (translation.Text != null)
                        {
                            translation.Text = ReplaceNonLatinLetters(translation.Text);
                        }
                    }
                }

                // Dictionary.Add throws on an existing key, so a stale entry for this language is
                // dropped before the fresh one is stored.
                if (_languageFileInfo.ContainsKey(language))
                {
                    _languageFileInfo.Remove(language);
                    _translations.Remove(language);
                }
                FileInfo languageFileInfo = new FileInfo(path);
                languageFileInfo.Refresh();
                _languageFileInfo.Add(language, languageFileInfo);
                // A failed read still stores null here, paired with the file's timestamp.
                _translations.Add(language, languageTranslation);

                return languageTranslation;
            });

            take.Start();
            await take;

            return new StorageObjects.LanguageTranslation(take.Result);

        }

        public async Task<StorageObjects.LanguageDescription> LoadDescriptionXml()
        {
            string path = Path.Combine(LordaDexPaths.BacLanguageFolder, _descriptionFileName);

            // The description is reloaded whenever description.xml changes or disappears, the same
            // way language files are.
            if (_description != null)
            {
                FileInfo info = new FileInfo(path);

                if (info.Exists && info.LastWriteTime == _descriptionInfo.LastWriteTime)
                    // no need to reload 
                    return new StorageObjects.LanguageDescription(_description);
            }

            Task<StorageObjects.LanguageDescription> take = new Task<StorageObjects.LanguageDescription>(() =>
            {
                XmlSerializer serializer = new XmlSerializer(typeof(StorageObjects.LanguageDescription));

                try
                {
                    // The FileInfo is recorded before opening, so the cache timestamp is set even
                    // when the read fails.
                    _descriptionInfo = new FileInfo(path);
                    _descriptionInfo.Refresh();


                    using (FileStream fs = File.OpenRead(path))
                    {
                        _description = (StorageObjects.LanguageDescription)serializer.Deserialize(fs);
                    }
                }
                catch (Exception e)
                {
                    HandleFileOpenExeption(e);
                }


                return _description;
            });

            take.Start();
            await take;

            return new StorageObjects.LanguageDescription(take.Result);

        }

        /// <summary>
        /// Returns a list with the missing translation
        /// </summary>
        public List<StorageObjects.Translation> GetMissingTranslations(StorageObjects.LanguageDescription description, StorageObjects.LanguageTranslation translation, StorageObjects.LanguageTranslation defaultLanguage)
        {
            List<StorageObjects.Translation> missingTranslations = new List<StorageObjects.Translation>();

            for (int i = 0; i < description.Descriptions.Count; i++)
            {
                StorageObjects.LanguageDescriptionObject desc = description.Descriptions[i];

                // An entry that is absent and an entry whose Text is null both count as missing.
                if (translation.Translations.FirstOrDefault(t => t.Name == desc.Name)?.Text == null)
                {
                    // This text is missing in this language
                    string replacement = defaultLanguage.Translations.FirstOrDefault(t => t.Name == desc.Name)?.Text;

                    // Missing entries are reported in description order, with the default text as
                    // the suggested replacement.
                    missingTranslations.Add(new StorageObjects.Translation() { Name = desc.Name, Text = replacement});
                }
            }

            return missingTranslations;
        }

        public async Task<List<byte>> GetAlternativeIds(string language)
        {
            // The method returns null when the language file does not exist, and an empty list
            // when the language has no alternative texts.
            List<byte> alternativeIdList = null;

            if (LanguageFileExists(language))
            {
                alternativeIdList = new List<byte>();

                // The description is needed because ids are positions in its list.
                StorageObjects.LanguageDescription languageDescription = await LoadDescriptionXml();
                StorageObjects.LanguageTranslation languageTranslation = await LoadLanguageXml(language);

                foreach (StorageObjects.Translation t in languageTranslation.GetAlternativeTranslations())
                {
                    // The alternative id is the position of the matching entry in the description
                    // list, so reordering description.xml changes every id. A name not found gives
                    // FindIndex -1, which the byte cast turns into 255, and indexes above 255
                    // wrap.
                    byte alternativeId = (byte)languageDescription.Descriptions.FindIndex(d => d.Name == t.Name);
                    alternativeIdList.Add(alternativeId);
                }

                languageDescription = null;
            }

            return alternativeIdList;
        }


        #region Support functions

        /// <summary>
        /// Replace all non latinLetters 
        /// </summary>
        /// <returns>64 takes '´' 65 takes 'µ' 66 takes '¶'</returns>
        private string ReplaceNonLatinLetters(string inString)
        {
            StringBuilder sb = new StringBuilder();
            // Upper-casing first means lowercase ğ, i and ş also reach the checks below as Ğ, İ
            // and Ş. Every loaded text therefore comes out fully upper-case.
            inString = inString.ToUpper();
            foreach (char c in inString)
            {
                // These are Unicode code points (286 Ğ, 304 İ, 350 Ş), each swapped for the single
                // character the device uses in its place. All other characters pass through
                // unchanged.
                if (c == 286)
                {
                    // Ğ
                    sb.Append('´');

                }
                else if (c == 304)
                {
                    // İ
                    sb.Append('µ');

                }
                else if (c == 350)
                {
                    // Ş
                    sb.Append('¶');

                }
                else
                {
                    sb.Append(c);
                }


            }
            return sb.ToString();
        }

        private void HandleFileOpenExeption(Exception e)
        {
            // FileNotFoundException, DirectoryNotFoundException and PathTooLongException all
            // derive from IOException, so each must be tested before the IOException branch or
            // they would all show the "fileInUse" message.
            if (e is ArgumentException)
            {
                // language name is null, contains only white space, or contains one or more invalid characters
                logger.Error(e, "language name is null, contains only white space, or contains one or more invalid characters");
                // The user sees a localized message box, while the log keeps the full exception.
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("fileContainsIllegalCharacters"), false);
            }
            else if (e is PathTooLongException)
            {
                // language file path is to long
                logger.Error(e, "language file path is to long");
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("filePathToLong"), false);
            }
            else if(e is DirectoryNotFoundException)
            {
                // language directory does not exist
                logger.Error(e, "language directory does not exist");
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("fileNotFound"), false);
            }
            else if (e is UnauthorizedAccessException)
            {
                // LordaDex does not have authority to open language file
                logger.Error(e, "LordaDex does not have authority to open language file");
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("FileRestrictedAccess"), false);
            }
            else if (e is FileNotFoundException)
            {
                // Language file does not exist
                logger.Error(e, "Language file does not exist");
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("fileNotFound"), false);
            }
            else if (e is IOException)
            {
                // An I/O error occurred while opening the language file 
                logger.Error(e, "An I/O error occurred while opening the language file ");
                LordaDexMessageBox.Show(OptionManager.GetOptionFormString("fileInUse"), false);
            }
            else
            {
                // The language file could not be read, for example because its content is not valid
                logger.Error(e, "The language file could not be read");
            }
        }
        #endregion
    }
}
