using System;
using System.IO;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// Shows the text of the add-in's current log file.
    /// </summary>
    public partial class Debug : Form
    {
        private TextBox textLog;
        private FlowLayoutPanel panelButtons;
        private Button buttonClose;

        public Debug()
        {
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            InitializeComponent();

            buttonClose.Text = Resources.Button_Close;
            Util.setButtonWidth(buttonClose);

            this.Text = Resources.Ribbon_debug + " - " + Logger.LogFileName;
            this.StartPosition = FormStartPosition.CenterScreen;

            // The log is opened for reading while the add-in may still be writing to it.
            if (File.Exists(Logger.LogFileName))
            {
                using (StreamReader reader = new StreamReader(new FileStream(Logger.LogFileName,
                    FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    textLog.Text = reader.ReadToEnd();
                }
            }
            textLog.Select(textLog.TextLength, 0);
        }

        /// <summary>
        /// Shows the current log file's text as a dialog.
        /// </summary>
        public static void ShowTheForm()
        {
            Logger.MethodStart();
            using (Debug form = new Debug())
            {
                form.ShowDialog();
            }
            Logger.MethodEnd();
        }
    }
}
