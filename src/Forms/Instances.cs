using System;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// Chooses the model, monitoring context, metrics and filters of a new instances table.
    /// </summary>
    public partial class Instances : Form
    {
        private FlowLayoutPanel panelButtons;
        private Button buttonCancel;

        private ModelAccess modelAccess;
        private Sheet.Instances sheetAccess;

        public Instances(ModelAccess modelAccess, Sheet.Instances sheetAccess)
        {
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.modelAccess = modelAccess;
            this.sheetAccess = sheetAccess;

            InitializeComponent();

            buttonCancel.Text = Resources.Button_Cancel;
            Util.setButtonWidth(buttonCancel);

            this.Text = Resources.Ribbon_getInstances;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Creates the form and shows it as a dialog; returns it once closed.
        /// </summary>
        public static Instances ShowTheForm(ModelAccess modelAccess, Sheet.Instances sheetAccess)
        {
            Instances form = new Instances(modelAccess, sheetAccess);
            form.ShowDialog();
            return form;
        }
    }
}
