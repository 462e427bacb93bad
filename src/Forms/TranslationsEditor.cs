using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CytaDor.Language.BacLanguage.StorageObjects;

namespace CytaDor.Forms
{
    /// <summary>
    /// Lets the user fill in the BAC translations that the chosen language lacks. Each row shows
    /// the string's name, its description and the default (English) text; the translation column
    /// starts with the default text and can be edited. OK returns the rows as translations.
    /// </summary>
    public partial class TranslationsEditor : Form
    {
        private readonly List<Translation> _modifiedTranslations = new List<Translation>();

        /// <summary>
        /// The edited translations, one per missing entry, filled when the dialog closes with OK.
        /// </summary>
        public IEnumerable<Translation> ModifiedTranslations
        {
            get { return _modifiedTranslations; }
        }

        public TranslationsEditor(LanguageDescription description, List<Translation> missing)
        {
            InitializeComponent();
            loadStrings();
            foreach (Translation translation in missing)
            {
                LanguageDescriptionObject desc = description.Descriptions.FirstOrDefault(d => d.Name == translation.Name);
                translationsGrid.Rows.Add(translation.Name, desc?.Description, translation.Text, translation.Text);
            }
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        private void loadStrings()
        {
            this.Text = OptionManager.GetOptionFormString("UpdateLanguage");
            infoLabel.Text = OptionManager.GetOptionFormString("TranslationEditorLabel");
            nameColumn.HeaderText = OptionManager.GetOptionFormString("TranslationIdentifier");
            defaultColumn.HeaderText = OptionManager.GetOptionFormString("DefaultTranslation");
            translationColumn.HeaderText = OptionManager.GetOptionFormString("LanguageStr");
            okButton.Text = OptionManager.GetString("Ok");
            cancelButton.Text = OptionManager.GetString("Cancel");
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited before the rows are read.
            translationsGrid.EndEdit();
            _modifiedTranslations.Clear();
            foreach (DataGridViewRow row in translationsGrid.Rows)
            {
                _modifiedTranslations.Add(new Translation()
                {
                    Name = (string)row.Cells[nameColumn.Index].Value,
                    Text = (string)row.Cells[translationColumn.Index].Value ?? ""
                });
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
