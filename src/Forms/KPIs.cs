using System;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Properties;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// Chooses the KPIs and columns of a new KPI table.
    /// </summary>
    public partial class KPIs : Form
    {
        private FlowLayoutPanel panelButtons;
        private Button buttonCancel;

        private KPIAccess kpiAccess;
        private Sheet.KPIs sheetAccess;

        public KPIs(KPIAccess kpiAccess, Sheet.KPIs sheetAccess)
        {
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.kpiAccess = kpiAccess;
            this.sheetAccess = sheetAccess;

            InitializeComponent();

            buttonCancel.Text = Resources.Button_Cancel;
            Util.setButtonWidth(buttonCancel);

            this.Text = Resources.Ribbon_getKPIs;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Creates the form and shows it as a dialog; returns it once closed.
        /// </summary>
        public static KPIs ShowTheForm(KPIAccess kpiAccess, Sheet.KPIs sheetAccess)
        {
            KPIs form = new KPIs(kpiAccess, sheetAccess);
            form.ShowDialog();
            return form;
        }
    }
}
