using System;
using System.Reflection;
using System.Windows.Forms;

namespace CytaDor
{
    /// <summary>
    /// Help > About: shows the program's name, version and copyright as given by the assembly
    /// attributes.
    /// </summary>
    public partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            InitializeComponent();
            Assembly assembly = Assembly.GetExecutingAssembly();
            this.Text = OptionManager.GetMDIParentString("About") + " " + AssemblyProduct(assembly);
            this.labelProductName.Text = AssemblyProduct(assembly);
            this.labelVersion.Text = OptionManager.GetOptionFormString("Version") + " " + assembly.GetName().Version.ToString();
            this.labelCopyright.Text = AssemblyCopyright(assembly);
        }

        private static string AssemblyProduct(Assembly assembly)
        {
            var attribute = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
            return attribute != null ? attribute.Product : assembly.GetName().Name;
        }

        private static string AssemblyCopyright(Assembly assembly)
        {
            var attribute = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
            return attribute != null ? attribute.Copyright : "";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
