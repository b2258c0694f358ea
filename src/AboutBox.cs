/*
 * Builds the about dialog's controls, then writes the running assembly's version into the version
 * label.
 */
namespace ClientLoader
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;

    public partial class AboutBox : System.Windows.Forms.Form
    {
        public AboutBox()
        {
            InitializeComponent();

            this.label_version_.Text = String.Format("Версия {0}", Assembly.GetExecutingAssembly().GetName().Version);
        }
    }
}
