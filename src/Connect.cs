/*
 * Runs as an Excel COM add-in that adds a ribbon for reading instance tables, KPI tables and
 * alerts from a server into worksheets and refreshing them. The constructor loads ServerConfig
 * settings, then sets up logging, the resource culture, right-to-left mode, the help file path and
 * a certificate validation callback. OnConnection stores the Excel application object, which every
 * ribbon handler then uses to reach the active workbook and sheet. Refreshable tables are found
 * through worksheet custom properties that hold JSON table settings, and getServerConfig works out
 * the server address, prompting the user when needed. OnStartupComplete starts a timer whose
 * AutoRefresh handler walks every worksheet, guarded by refreshRunning under refreshLock, and
 * OnBeginShutdown sets shuttingDown so that loop stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using Extensibility;
using System.IO;


using System.Drawing;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.ServiceModel.Web;

using System.Data.OleDb;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel.Forms;
using com.ibm.wbimonitor.addin.excel.Properties;
using com.ibm.wbimonitor.addin.excel.Sheet;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System.Collections;

using System.Timers;
using System.Resources;
using System.Globalization;
using System.Drawing.Imaging;

namespace com.ibm.wbimonitor.addin.excel
{
    /// <summary>The object for implementing an addin.</summary>
    /// <seealso class='IDTExtensibility2' />
    [Guid("F9081292-C244-4F3C-9E17-109C178E14AD"), ProgId("com.ibm.wbimonitor.addin.excel.Connect")]
    public class Connect : Object, Extensibility.IDTExtensibility2, IRibbonExtensibility
    {
        public static readonly string COPYRIGHT = "Copyright IBM Corporation 2008, 2009";


        /// <summary>
        /// Public static lock object kept beside the shared certificate field; being static, one
        /// instance serves the whole process.
        /// </summary>
        public static readonly Object certificateLock = new Object();
        /// <summary>
        /// Process-wide certificate slot that starts null; this class never assigns it.
        /// </summary>
        public static X509Certificate2 certificate = null;

        /// <summary>
        /// Set in the constructor from the chosen resource culture's TextInfo.IsRightToLeft, and
        /// replaced by the user culture's value when a language override succeeds.
        /// </summary>
        public static bool right2left = false;
        /// <summary>
        /// Derived in the constructor from the final Resources.Culture name through
        /// ServerConfig.convertCulture2Locale; it stays "en" if the constructor returns early.
        /// </summary>
        public static string locale = "en";
        /// <summary>
        /// Replaced in the constructor by ServerConfig.getCharSize for the last culture assigned;
        /// the value 8 remains only when the constructor aborts before that step.
        /// </summary>
        public static int char_size = 8;


        /// <summary>
        /// Built in the constructor as the add-in assembly's directory, then an optional culture
        /// prefix, then the .chm name; doHelp opens it only if the file exists.
        /// </summary>
        public static String helpFilePath;  //location of Offline help file pu
        
        /// <summary>
        /// Created in the constructor and replaced with a fresh ServerConfig by startAutoRefresh
        /// and pauseAutoRefresh; findSheetInstances reads its RefreshRate. Several handlers declare
        /// a local serverConfig that hides this field.
        /// </summary>
        private ServerConfig serverConfig;

        /// <summary>
        /// Assigned by ribbonLoaded. AutoRefreshAvailable, startAutoRefresh and pauseAutoRefresh
        /// all call Invalidate on it, so they rely on the ribbon having loaded first.
        /// </summary>
        private IRibbonUI myRibbon;     // Needed for updating the ribbon button and checkbox states

        /// <summary>
        /// Created in OnStartupComplete with its interval in milliseconds (minutes times 60000).
        /// Its Elapsed event runs AutoRefresh, and OnBeginShutdown disposes it and sets it to null.
        /// </summary>
        private System.Timers.Timer timer; //auto refresh

        /// <summary>
        /// Set by OnConnection and cleared in OnBeginShutdown.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Application applicationObject;
        private object addInInstance;

        /// <summary>
        /// True while the timer is meant to be running; isAutoRefresh and isPauseRefresh report it
        /// to the ribbon.
        /// </summary>
        private bool autoRefreshActive;
        /// <summary>
        /// Taken from the AutoRefreshActive setting at startup and reported to the ribbon by
        /// isRefreshAvailable.
        /// </summary>
        private bool autoRefreshAvailable;

        /// <summary>
        /// Result codes returned by instancesRefreshSheet and kpiRefreshSheet: no tables on the
        /// sheet, tables refreshed, or stopped because a table was in use.
        /// </summary>
        private int NONE_FOUND = 0;
        private int REFRESHED = 1;
        private int FAILED_REFRESH = 2;

        /// <summary>
        /// Set and tested under refreshLock in AutoRefresh so that two timer ticks never refresh at
        /// the same time; cleared when a run ends or by AutoDisposed.
        /// </summary>
        private bool refreshRunning = false;
        /// <summary>
        /// Set by OnBeginShutdown; AutoRefresh checks it on entry and between worksheets.
        /// </summary>
        private bool shuttingDown = false;
        /// <summary>
        /// Passed to Application.Intersect for each optional argument after the two ranges.
        /// </summary>
        private object missing = System.Type.Missing;
        /// <summary>
        /// Guards the test-and-set of refreshRunning in AutoRefresh.
        /// </summary>
        private object refreshLock = new object();
        

        /// <summary>Implements the constructor for the Add-in object.</summary>
        /// <remarks>Place your initialization code within this method. </remarks>
        public Connect()
        {
            // Any exception raised during setup lands in the outer catch and is shown in a message
            // box, so it never leaves the constructor.
            try
            {
                try
                {
                    // If reading the settings fails, the constructor returns with serverConfig
                    // still null. Culture, locale, help path and the certificate callback then
                    // stay unset or at their defaults.
                    serverConfig = new ServerConfig();
                    
                }
                catch (Exception e)
                {
                    Forms.Util.messageShow(Resources.ERROR_getMonitorSetting,
                                        Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // A second box shows the full exception text after the localized error.
                    System.Windows.Forms.MessageBox.Show(e.ToString());
                    return;
                }

                try
                {
                    // TraceLevel is parsed as an int. A non-numeric value throws, and the catch
                    // below shows the trace-setting error and ends the constructor before the
                    // culture and help setup.
                    if (serverConfig.TraceLevel != null)
                        Logger.setTraceLevel(int.Parse(serverConfig.TraceLevel));

                    if (serverConfig.LogFolderName != null)
                        Logger.LogFolderName = serverConfig.LogFolderName;
                }
                catch
                {

                    Forms.Util.messageShow(Resources.ERROR_traceSetting,
                                        Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;


                }



                Logger.MethodStart();
                Logger.Info(" Version:" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                Logger.Info(" OS version:" + System.Environment.OSVersion.Version.ToString());

                // initialize the right culture and right to left thingys
                Logger.Trace(" System Culture is:" + Thread.CurrentThread.CurrentCulture.Name);
                Logger.Trace(" System Right to Left:" + Thread.CurrentThread.CurrentCulture.TextInfo.IsRightToLeft);
                // Maps the thread culture name to a culture known to ServerConfig; the result
                // picks the resource language and, later, the help file prefix.
                String knownCulture = ServerConfig.getKnownCulture(Thread.CurrentThread.CurrentCulture.Name);
                
                // From here on, every Resources string (ribbon labels, messages) is read in this
                // culture.
                Resources.Culture = new CultureInfo(knownCulture);
                right2left = Resources.Culture.TextInfo.IsRightToLeft;
                Logger.Trace(" Assigned Resource Culture is:" + Resources.Culture.Name);
                Logger.Trace(" Assigned Resource System Right to Left:" + right2left);


                // A Language setting that contains "default" keeps the system culture; any other
                // non-null value replaces it. If that fails, a message box appears and the system
                // culture stays in Resources.Culture.
                if (serverConfig.Language != null && !serverConfig.Language.Contains("default"))
                {
                    try
                    {
                        knownCulture = ServerConfig.getKnownCulture(serverConfig.Language);
                        CultureInfo userCulture = new CultureInfo(knownCulture);
                        Resources.Culture = userCulture;
                        right2left = userCulture.TextInfo.IsRightToLeft;
                        Logger.Trace(" User Culture is:" + userCulture.Name);
                        Logger.Trace(" User Right to Left:" + right2left);
                    }
                    catch (Exception e)
                    {
                         System.Windows.Forms.MessageBox.Show(" problem during init...." + e.ToString());                        
                    }
                }
                char_size = ServerConfig.getCharSize(knownCulture);

                string lang_country = Resources.Culture.Name;
                // Converts the final resource culture name, not the thread culture, so a
                // successful language override also changes locale.
                locale = ServerConfig.convertCulture2Locale(lang_country);
                Logger.Trace(" Culture.Name =" + lang_country + " Java locale =" + locale);

                // ServicePointManager is process-wide, so Util.ValidateCertificate decides server
                // certificate acceptance for every web request made through it. The += adds one
                // more handler each time a Connect is constructed.
                ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(Forms.Util.ValidateCertificate);
                
                Logger.Trace(System.Reflection.Assembly.GetExecutingAssembly().Location);
                helpFilePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Keeps only the directory of the add-in assembly.
                helpFilePath = Path.GetDirectoryName(helpFilePath);
                
                // English cultures use the unprefixed help file; any other culture gets its name
                // plus a dot as a file-name prefix.
                if (knownCulture.StartsWith("en"))
                    knownCulture = "";
                else
                    knownCulture += ".";

                // If the directory name already ends with a backslash, no separator is added
                // after it.
                if (helpFilePath.EndsWith("\\"))
                {
                    helpFilePath = helpFilePath + knownCulture + "mon_dash_help_xls_toc.chm";
                }
                else
                {
                    // Example: directory "<dir>" and culture "fr" give
                    // "<dir>\fr.mon_dash_help_xls_toc.chm"; an "en" culture gives
                    // "<dir>\mon_dash_help_xls_toc.chm".
                    helpFilePath = helpFilePath + "\\" + knownCulture + "mon_dash_help_xls_toc.chm";
                }

                Logger.Trace(" Help file location =" + helpFilePath);

                Logger.MethodEnd();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(" Problem loading  ---- " + e.ToString() );
            }
            
        }

        /// <summary>
        /// Keeps the IRibbonUI that Office hands over on load; calling Invalidate on it later makes
        /// Office query the state callbacks again, such as isAutoRefresh and isPauseRefresh.
        /// </summary>
        public void ribbonLoaded(IRibbonUI ribbon)
        {
            myRibbon = ribbon;
        }

        /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
        /// <param term='application'>Root object of the host application.</param>
        /// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
        /// <param term='addInInst'>Object representing this Add-in.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {

            // Casting to the Excel Application lets every ribbon handler reach ActiveWorkbook,
            // ActiveSheet and ActiveCell through this field.
            applicationObject = (Microsoft.Office.Interop.Excel.Application)application;
            addInInstance = addInInst;
        }

        /// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
        /// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
        }

        /// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification that the collection of Add-ins has changed.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnAddInsUpdate(ref System.Array custom)
        {
        }
        
        
        /// <summary>
        /// Reads and writes the flag without taking refreshLock.
        /// </summary>
        public bool RefreshRunning {
            get { return refreshRunning; }
            set { refreshRunning= value; }
        }
        /// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref System.Array custom)
        {
            // Used only as a starting value. If parsing RefreshRate throws, the catch leaves the
            // new timer disabled and both auto-refresh flags false.
            int refresh = 60;
            try
            {
                timer = new System.Timers.Timer();
                timer.Elapsed += new ElapsedEventHandler(AutoRefresh);

                refresh = int.Parse(serverConfig.RefreshRate);
                // Converts minutes to milliseconds: a rate of 5 gives 300000. A rate of 0 or less
                // makes the Interval setter throw, which ends in the catch below.
                timer.Interval = refresh * 60000d;


                // If auto is not enabled, disabled the timer
                if (!serverConfig.AutoRefreshActive)
                {
                    // Both flags follow the setting, so with auto refresh off the ribbon reports
                    // it as unavailable as well as inactive.
                    timer.Enabled = false;
                    autoRefreshActive = false;
                    autoRefreshAvailable = false;
                }
                else
                {
                    timer.Enabled = true;
                    autoRefreshActive = true;
                    autoRefreshAvailable = true;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Problem starting the auto refresh timer :" + e.Message + " \n" + e.StackTrace);
            }
            Logger.Trace(" Timer started with autorefresh:"+autoRefreshActive);
        }

        /// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref System.Array custom)
        {
            // Set before the timer is torn down so an AutoRefresh already under way stops at its
            // next shuttingDown check.
            shuttingDown = true;
            timer.Stop();
            timer.Close();
            timer.Dispose();
            // Nulling the field means later calls to startAutoRefresh or pauseAutoRefresh would
            // have no timer to act on.
            timer = null;
            Logger.Trace(" Timer disposed");
            applicationObject = null;
            // Two collect-and-finalize passes so that objects freed by finalizers in the first
            // pass are collected in the second, releasing COM references to Excel objects.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Implements the GetCustomUI method of the IRibbonExtensibility interface.
        /// Returns the Ribbon XML for the Extensibility.
        /// </summary>
        /// <param name="RibbonID">Name of the ribbon associated with this Extensibility object</param>
        /// <returns>string containing the Ribbon XML</returns>
        public string GetCustomUI(string RibbonID)
        {
            // The ribbon XML is a resource string.
            return Resources.BusinessMonitorRibbon;
        }

        /// <summary>
        /// Invoked by ribbon controls for getting their respective labels
        /// based on the ID. 
        /// </summary>
        /// <param name="control">IRibbonControl Reference</param>
        /// <returns>Label</returns>
        public string GetLabel(IRibbonControl control)
        {
            string caption = null;
            // Maps each ribbon control id to a localized label; ids not listed return null. The
            // refreshMenu, refresh and grpRefresh ids share Button_Refresh.
            switch (control.Id)
            {
                case "tabWBM": caption = Resources.Ribbon_tabWBM; break;
                case "grpPreferences": caption = Resources.Ribbon_grpPreferences; break;
                case "preferences": caption = Resources.Ribbon_preferences; break;
                case "autorefresh": caption = Resources.Ribbon_autorefresh; break;
                case "autoOn": caption = Resources.Ribbon_autoOn; break;
                case "autoOff": caption = Resources.Ribbon_autoOff; break;
                case "debug": caption = Resources.Ribbon_debug; break;
                case "grpInstances": caption = Resources.Ribbon_grpInstances; break;
                case "getInstances": caption = Resources.Ribbon_getInstances; break;
                case "doRefreshInstances": caption = Resources.Ribbon_doRefreshInstances; break;
                case "updateInstances": caption = Resources.Ribbon_updateInstances; break;
                case "grpKPI": caption = Resources.Ribbon_grpKPI; break;
                case "getKPIs": caption = Resources.Ribbon_getKPIs; break;
                case "doRefreshKPIs": caption = Resources.Ribbon_doRefreshKPIs; break;
                case "updateKPIs": caption = Resources.Ribbon_updateKPIs; break;
                case "grpAlert": caption = Resources.Ribbon_grpAlert; break;
                case "doAlerts": caption = Resources.Ribbon_doAlerts; break;
                case "grpInfo": caption = Resources.Ribbon_grpInfo; break;
                case "help": caption = Resources.Ribbon_help; break;
                case "about": caption = Resources.Ribbon_about; break;

                    
                case "refreshInstances": caption = Resources.Refresh_Instanes; break;
                case "refreshKPIs": caption = Resources.Refresh_KPIs; break;
                
                case "refreshMenu": caption = Resources.Button_Refresh; break;
                case "refresh": caption = Resources.Button_Refresh; break;
                case "grpRefresh": caption = Resources.Button_Refresh; break;
                case "grpImports": caption = Resources.Ribbon_grpImports; break;
                

            }
            return caption;
        }

       

        /// <summary>
        /// Invoked by ribbon controls for getting their respective images
        /// based on the ID. 
        /// 
        /// </summary>
        /// <param name="control">IRibbonControl Reference</param>
        /// <returns>stdole.IPictureDisp Reference</returns>
        public stdole.IPictureDisp GetImage(IRibbonControl control)
        {
            // Picks a bitmap resource by control id and converts it with ImageConverter.Convert
            // into the IPictureDisp the ribbon expects; ids not listed return null.
            stdole.IPictureDisp myImage = null;
            switch (control.Id)
            {

                case "getInstances": myImage = ImageConverter.Convert(Resources.Instances); break;
                case "updateInstances": myImage = ImageConverter.Convert(Resources.Instances); break;
                // All refresh and auto-refresh controls fall through to the same Refresh image.
                case "refresh":
                case "refreshKPIs":
                case "refreshInstances":
                case "refreshMenu":
                case "doRefreshAllInstances":
                case "doRefreshSheetInstances":
                case "RefreshMenu":
                case "doRefreshInstances":
                case "doRefreshKPIs": 
                case "autoOn":
                case "autoOff":
                case "autorefresh": 
                    myImage = ImageConverter.Convert(Resources.Refresh); break;
                case "doAlerts": myImage = ImageConverter.Convert(Resources.Alert); break;

                case "getKPIs": myImage = ImageConverter.Convert(Resources.KPI); break;
                case "updateKPIs": myImage = ImageConverter.Convert(Resources.KPI); break;

                case "preferences": myImage = ImageConverter.Convert(Resources.Customize); break;
                case "about": myImage = ImageConverter.Convert(Resources.About); break;
                case "help": myImage = ImageConverter.Convert(Resources.Help); break;
                     
                case "debug": myImage = ImageConverter.Convert(Resources.ov_debug36 ); break;
                

            }
            return myImage;
        }

        // Called when a ribbon button is clicked.
        public void configServer(IRibbonControl control)
        {
            Logger.MethodStart();
            // The dialog gets a fresh ServerConfig rather than the field, plus this add-in, and is
            // disposed once the modal call returns.
            ServerConfig config = new ServerConfig();
            Server dlg = new Server(config,this);
            dlg.ShowDialog();
            dlg.Dispose();
            Logger.MethodEnd();
            
        }
        public void doRefreshKPIs(IRibbonControl control)
        {
            // The ribbon's doRefreshKPIs id and refreshKPIs run the same code.
            refreshKPIs(control);
        }
      
        public void doHelp(IRibbonControl control)
        {
            
            // Help opens only when the path is non-empty and the file exists; otherwise the
            // message shows the path that was tried.
            if (helpFilePath != null && helpFilePath.Length > 0 && File.Exists(helpFilePath))
            {
                // A new Control serves as the parent window that Help.ShowHelp requires.
                Control helpParent = new Control();
                Help.ShowHelp(helpParent, helpFilePath, HelpNavigator.Topic);
            }
            else
            {
                Forms.Util.messageShow(String.Format(Resources.Help_not_found, helpFilePath),
                                        Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public void doAbout(IRibbonControl control)
        {
            About about = new About();
            // Show, not ShowDialog, so the About form is modeless.
            about.Show();
        }
        public void debug(IRibbonControl control)
        {
            Logger.MethodStart();
          
            // The debug form opens only after getServerConfig yields a config that is not Invalid,
            // which may prompt for server details first.
            Workbook workbook = applicationObject.ActiveWorkbook;
            ServerConfig serverConfig = getServerConfig(workbook);

            if (serverConfig == null || serverConfig.Invalid)
            {
                return;
            }

            try
            {
                 Debug.ShowTheForm();
                
            }
            catch (Exception e)
            {
                Logger.Error(" Failed to get Alert information from the specified server " + serverConfig.Address + " --\n " + e.Message + "\n" + e.StackTrace);
                // A failure here is reported with the alert-failure message text.
                String errMess = String.Format(Resources.Connect_failGetAlert, serverConfig.Address, e.Message);
                // The resource text holds a literal backslash followed by n; it is turned into a
                // real line break before display.
                errMess = errMess.Replace("\\n", "\n");
                Forms.Util.messageShow(errMess, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Logger.MethodEnd();

        }
        public void getInstances(IRibbonControl control)
        {
            Logger.MethodStart();
            // Resolves the server for the active workbook, then hands a ModelAccess and a
            // Sheet.Instances for that workbook to the instances form.
            Workbook workbook = applicationObject.ActiveWorkbook;
            ServerConfig serverConfig = getServerConfig(workbook);

            if (serverConfig == null || serverConfig.Invalid)
            {
                Logger.Trace(" No server config");
                return;
            }

            try
            {
                ModelAccess accessor = new ModelAccess(serverConfig);
                com.ibm.wbimonitor.addin.excel.Sheet.Instances sheet = new com.ibm.wbimonitor.addin.excel.Sheet.Instances(workbook);
                com.ibm.wbimonitor.addin.excel.Forms.Instances.ShowTheForm(accessor, sheet);

            }
            catch (Exception e)
            {
                Logger.Error("Failed to get Model information from the specified server " + serverConfig.Address + " --\n " + e.Message + "\n" + e.StackTrace);
                String errMess = String.Format(Resources.Connect_failGetModel, serverConfig.Address, e.Message);
                errMess = errMess.Replace("\\n", "\n");
                Forms.Util.messageShow(errMess, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Logger.MethodEnd();
            
        }
        
        
        public bool getEnabled(IRibbonControl control)
        {
            // Every control that uses this callback is always enabled.
            return true;
        }

        /// <summary>
        /// "Getter/Setter for the timer and the checkbox. 
        /// This is needed to determine whether the checkbox should be
        /// checked or not.  
        /// </summary>
        public bool AutoRefreshActive
        {
            get { return autoRefreshActive; }
            set { autoRefreshActive = value; }
        }

        public bool AutoRefreshAvailable
        {
            get { return autoRefreshAvailable; }
            set { 
                // Invalidate runs before the new value is stored and throws if the ribbon has not
                // loaded yet.
                myRibbon.Invalidate();
                autoRefreshAvailable = value; }
        }


        /// <summary>
        /// Getter/Setter of the CheckBox and Timer status.
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public bool isRefreshAvailable(IRibbonControl control )
        {
            // Lets the ribbon enable or disable the auto-refresh controls according to the startup
            // setting.
            Logger.Trace(" autorefresh:" + autoRefreshAvailable);
            return autoRefreshAvailable;
        }
        public bool isAutoRefresh(IRibbonControl control)
        {
          
            // True while auto refresh is stopped, the opposite of isPauseRefresh, so exactly one
            // of the two reports true at any time.
            return !autoRefreshActive;

        }

        /// <summary>
        /// Same as above except this is for the PauseAutoRefresh button
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public bool isPauseRefresh(IRibbonControl control)
        {
            return autoRefreshActive;

        }

        /// <summary>
        /// This method is to start the timer via the CheckBox
        /// </summary>
        /// <param name="control"></param>
        public void startAutoRefresh(IRibbonControl control)
        {
            startAutoRefresh();
        }

        /// <summary>
        /// Re-reads ServerConfig into the field so a changed RefreshRate takes effect. The timer
        /// restarts only for a rate above zero; a non-numeric rate is logged and the timer is left
        /// as it was. The ribbon is invalidated in every case.
        /// </summary>
        public void startAutoRefresh()
        {
            Logger.MethodStart();
            serverConfig = new ServerConfig();

            int refresh = 60;
            try
            {
                refresh = int.Parse(serverConfig.RefreshRate);
                if (refresh > 0)
                {
                    // Stopping before setting the new interval means a full interval passes before
                    // the next AutoRefresh; a rate of 10 gives 600000 ms.
                    timer.Stop();
                    timer.Interval = refresh * 60000d;
                    timer.Enabled = true;
                    timer.Start();
                    autoRefreshActive = true;
                    Logger.Trace(" Restarted auto refresh timer with refreshRate:"+ refresh);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Problem starting the restarting the auto refresh timer :" + e.Message + " \n" + e.StackTrace);
                
            }
            myRibbon.Invalidate();
            Logger.MethodEnd();
        }

        public void pauseAutoRefresh(IRibbonControl control)
        {
            pauseAutoRefresh();
        }
        /// <summary>
        /// Re-reads ServerConfig, stops and disables the timer, marks auto refresh inactive, then
        /// invalidates the ribbon so the start and pause controls swap state.
        /// </summary>
        public void pauseAutoRefresh()
        {
            Logger.MethodStart();
            serverConfig = new ServerConfig();
            timer.Stop();
            timer.Enabled = false;
            autoRefreshActive = false;
            myRibbon.Invalidate();
            Logger.MethodEnd();

        }
        
      
        /// <summary>
        /// Refreshes instance tables and then KPI tables on the active sheet with report_none
        /// false, so an empty sheet produces one combined warning rather than two.
        /// </summary>
        public void refreshBoth(IRibbonControl control)
        {
            Logger.MethodStart();
            Workbook workbook = applicationObject.ActiveWorkbook;
            Worksheet sheet = (Worksheet)applicationObject.ActiveSheet;

            ServerConfig serverConfig = getServerConfig(workbook);
            // Starts at -1 so that a refresh that throws never equals NONE_FOUND and no "no
            // tables" warning is added on top of the error.
            int instRes = -1, kpiRes = -1;
            if (serverConfig == null || serverConfig.Invalid)
            {
                Logger.Trace(" No server config");
                return;
            }
            try
            {
                // Arguments: verbose, activeSheet, no per-type "none found" message, and force,
                // which skips the refresh-rate time check.
                instRes = instancesRefreshSheet(sheet, workbook, true, true,false,true);
            }
            catch (Exception e)
            {
                Logger.Error(" Failed to get Model information from the specified server " + serverConfig.Address + " --\n " + e.Message + "\n" + e.StackTrace);
                String errMess = String.Format(Resources.Connect_failGetModel, serverConfig.Address, e.Message);
                errMess = errMess.Replace("\\n", "\n");
                Forms.Util.messageShow(errMess, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            try
            {
                // Runs even if the instances refresh threw, because each refresh has its own try.
                kpiRes = kpiRefreshSheet(workbook, sheet, true, true, false);
            }
            catch (Exception e)
            {
                Logger.Error(" Failed to get Model information from the specified server " + serverConfig.Address + " --\n " + e.Message + "\n" + e.StackTrace);
                String errMess = String.Format(Resources.Connect_failGetModel, serverConfig.Address, e.Message);
                errMess = errMess.Replace("\\n", "\n");
                Forms.Util.messageShow(errMess, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Warns only when both kinds of table were looked for successfully and neither exists.
            if (instRes == NONE_FOUND && kpiRes == NONE_FOUND)
            {

                Logger.Warning("No instances/kpi tables found on this sheet " + sheet.Name);
                String errMess = String.Format(Resources.Connect_noTablesFound, sheet.Name);
                com.ibm.wbimonitor.addin.excel.Forms.Util.messageShow(errMess, Resources.MessageBox_INFORMATIONNEEDED, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            Logger.MethodEnd();
        }
        public void refreshInstances(IRibbonControl control)
        {
            Logger.MethodStart();
            Workbook workbook = applicationObject.ActiveWorkbook;
            Worksheet sheet = (Worksheet)applicationObject.ActiveSheet;
            
            ServerConfig serverConfig = getServerConfig(workbook);

            if (serverConfig == null || serverConfig.Invalid)
            {
                Logger.Trace(" No server config");
                return;
            }

            try
            {
                // Unlike refreshBoth, report_none is true, so a sheet without instance tables
                // shows its own warning.
                instancesRefreshSheet(sheet, workbook, true, true,true,true);

            }
            catch (Exception e)
            {
                Logger.Error(" Failed to get Model information from the specified server " + serverConfig.Address + " --\n " + e.Message + "\n" + e.StackTrace);
                String errMess = String.Format(Resources.Connect_failGetModel,serverConfig.Address, e.Message);
                errMess = errMess.Replace("\\n", "\n");
                Forms.Util.messageShow(errMess, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Logger.MethodEnd();


        }

        public Boolean checkRefresh(IRibbonControl control)
        {
            return true;
        }

        public Boolean checkForAllInstances(IRibbonControl control)
        {
            // Counts only instance tables whose refresh interval has passed, on every worksheet.
            // As a side effect it deletes stored settings whose table no longer exists.
            if (findAllInstances(false).Count > 0)
                return true;

            return false;
        }
        public Boolean checkForSheetInstances(IRibbonControl control)
        {
            Worksheet sheet = (Worksheet)applicationObject.ActiveSheet;
            // Same test limited to the active sheet, with the same side effect of deleting
            // settings for missing tables.
            if (findSheetInstances(false, sheet,false).Count > 0)
                return true;

            return false;
        }
        public Boolean checkForInstances(IRibbonControl control)
        {

            return true;
        }
        /// <summary>
        /// refreshes the instances table(s) on the given sheet, the tables should either
        /// be in synch with the server or they have been updated/changed by the user.
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="workbook"></param>
        /// <returns></returns>
        private int instancesRefreshSheet(Worksheet sheet, Workbook workbook, bool verbose, bool activeSheet,bool report_none, bool  force)
        {
            Logger.MethodStart();
            // showMessage is true, so stored settings whose table is gone are reported and deleted
            // here. force decides whether tables not yet due are included.
            List<Data.Instances> list = findSheetInstances(true, sheet, force);

            if (list.Count < 1)
            {
                Logger.Warning("No instances tables found on this sheet " + sheet.Name);
                if (verbose && report_none)
                {
                    String errMess = String.Format(Resources.Connect_noTablesFound, sheet.Name);
                    com.ibm.wbimonitor.addin.excel.Forms.Util.messageShow(errMess, Resources.MessageBox_INFORMATIONNEEDED, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
                Logger.MethodEndAbort();
                return NONE_FOUND;

            }

            foreach (Data.Instances instances in list)
            {
                Logger.Trace(" Updating table:" + instances.userTitle + " on sheet:" + sheet.Name);

                ListObject lo = null;
                try
                {
                    // Looking up a missing title throws from COM; the empty catch leaves lo null.
                    lo = sheet.ListObjects[instances.userTitle];
                }
                catch
                { }


                // Intersect returns null when the active cell lies outside the table. Otherwise
                // the table is treated as in use and the whole sheet refresh stops.
                if (activeSheet)
                {
                    Range zone = lo.Range;
                    Range current = applicationObject.ActiveCell;
                    Range intersectRange = applicationObject.Intersect(zone, current, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
                    if (intersectRange != null)
                    {
                        Logger.Warning(" Excel table " + instances.userTitle + " is currently in use, table must be clear of actions or pending actions");
                        if (verbose)
                        {
                            String errMess = String.Format(Resources.Connect_tableInUse, instances.userTitle).Replace("\\n", "\n"); ;
                            com.ibm.wbimonitor.addin.excel.Forms.Util.messageShow(errMess, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        Logger.MethodEndAbort();
                        return FAILED_REFRESH;
                    }
                }
                Logger.Trace(" refreshing table ==>" + instances.ToString());
                // Each table gets its own ModelAccess built from freshly read settings.
                ModelAccess accessor = new ModelAccess(new ServerConfig());
                // Fetches the first page, capped at Constants.MAX_RECORD_COUNT records.
                Data.Instances parsed = accessor.getInstances(instances, 1, Constants.MAX_RECORD_COUNT);
                // The stored settings win for title, metric names, filters and model, version and
                // monitoring-context ids, so the rewritten table keeps its layout while the rows
                // come from the server.
                parsed.userTitle = instances.userTitle;
                parsed.userMetricNames = instances.userMetricNames;
                parsed.localized = instances.localized;
                parsed.maxInstances = instances.maxInstances;
                parsed.dataFilters = instances.dataFilters;
                parsed.metricTimeFilter = instances.metricTimeFilter;

                parsed.mcid = instances.mcid;
                parsed.mcname = instances.mcname;
                parsed.modelname = instances.modelname;
                parsed.modelid = instances.modelid;
                parsed.versionid = instances.versionid;
                parsed.allVersions = instances.allVersions;
                Sheet.Instances sheetInfo = new com.ibm.wbimonitor.addin.excel.Sheet.Instances(sheet, workbook);
                // Interactive refreshes run through the progress form; auto refresh (verbose
                // false) writes to the sheet directly with no UI.
                if (verbose)
                {
                    InstancesProgress progress = new InstancesProgress(accessor, parsed, sheetInfo, parsed.userTitle, parsed.userMetricNames, parsed.allVersions, null, false);
                    progress.refresh = true;
                    progress.ShowWithResults();
                }
                else
                {
                    sheetInfo.updateInstancesToSheet(accessor, parsed, true, false, null);
                }
            }
                
           
            
            Logger.MethodEnd();
            return REFRESHED;
        }

       
            

        
        
        public void getKPIs(IRibbonControl control)
        {
            
            Logger.MethodStart();
            Workbook workbook = applicationObject.ActiveWorkbook;
            Worksheet sheet = (Worksheet)applicationObject.ActiveSheet;
            Range current = applicationObject.ActiveCell;
            // The server is resolved before anything else, which may prompt for details.
            ServerConfig serverConfig = getServerConfig(workbook);

            if (serverConfig == null || serverConfig.Invalid)
            {
                return;
            }

            try
            {
                KPIAccess accessor = new KPIAccess(serverConfig);
                com.ibm.wbimonitor.addin.excel.Sheet.KPIs sheetWork = new com.ibm.wbimonitor.addin.excel.Sheet.KPIs(workbook, sheet);
                // The KPI list is loaded from the server before the form opens, so a connection
                // failure ends in the catch and no form appears.
                accessor.getKPIsFromServer();
                com.ibm.wbimonitor.addin.excel.Forms.KPIs.ShowTheForm(accessor, sheetWork);

            }
            catch (Exception e)
            {
                Logger.Error(" Failed to get Model information from the specified server " + serverConfig.Address + " --\n " + e.Message + "\n" + e.StackTrace);
                String errMess = String.Format(Resources.Connect_failGetModel, serverConfig.Address, e.Message);
                errMess = errMess.Replace("\\n", "\n");
                Forms.Util.messageShow(errMess, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            Logger.MethodEnd();
        }
        
        
        public void refreshKPIs(IRibbonControl control)
        {
            Logger.MethodStart();
            Workbook workbook = applicationObject.ActiveWorkbook;
            Worksheet sheet = (Worksheet)applicationObject.ActiveSheet;
            

            ServerConfig serverConfig = getServerConfig(workbook);

            if (serverConfig == null || serverConfig.Invalid)
            {
                Logger.Trace(" No server config");
                Logger.MethodEndAbort();
                
                return;
            }

            try
            {
                kpiRefreshSheet(workbook,sheet,true,true,true);
            }
            catch (Exception e)
            {
                Logger.Error(" Failed to get Model information from the specified server " + serverConfig.Address + " --\n " + e.Message + "\n" + e.StackTrace);
                String errMess = String.Format(Resources.Connect_failGetModel, serverConfig.Address, e.Message);
                errMess = errMess.Replace("\\n", "\n");
                Forms.Util.messageShow(errMess, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Logger.MethodEnd();

        }

        /// <summary>
        /// Mirrors instancesRefreshSheet, but findSheetKPIs applies no time check, so every KPI
        /// table found is refreshed on every call, including each timer tick. One KPIAccess serves
        /// all tables on the sheet.
        /// </summary>
        private int kpiRefreshSheet(Workbook workbook, Worksheet sheet, bool verbose, bool activeSheet,bool report_none)
        {
            Logger.MethodStart();
            
            List<KPIConfig> kpis = findSheetKPIs(true, sheet);

            if (kpis.Count < 1)
            {
                Logger.Warning("No KPI tables found on this sheet :" + sheet.Name);
                // The message is formatted even when it is not shown.
                String errMess = String.Format(Resources.Connect_noTablesFound, sheet.Name);
                if (verbose && report_none)
                    com.ibm.wbimonitor.addin.excel.Forms.Util.messageShow(errMess, Resources.MessageBox_INFORMATIONNEEDED, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Logger.MethodEndAbort();
                
                return NONE_FOUND;

            }

            KPIAccess accessor = new KPIAccess(new ServerConfig());

            

            foreach (KPIConfig config in kpis)
            {

                Logger.Trace(" Updating table:" + config.name + " on sheet:" + sheet.Name);

                ListObject lo = null;
                try
                {
                    lo = sheet.ListObjects[config.name];
                }
                catch
                { }



                // The table range is taken before the in-use check because it is also where the
                // refreshed values are written.
                Range zone = lo.Range;
                Range current = applicationObject.ActiveCell;
                if (activeSheet)
                {
                    Range intersectRange = applicationObject.Intersect(zone, current, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);
                    if (intersectRange != null)
                    {
                        Logger.Warning(" Excel table " + config.name + " is currently in use, table must be clear of actions or pending actions");
                        String errMess = String.Format(Resources.Connect_tableInUse, config.name).Replace("\\n", "\n"); ;
                        if (verbose)
                            com.ibm.wbimonitor.addin.excel.Forms.Util.messageShow(errMess, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Logger.MethodEndAbort();
                        
                        return FAILED_REFRESH;
                    }
                }
                // Fetches current values for the KPIs listed in the stored settings.
                List<KPIDefinition> parsed = accessor.getKPIValuesFromServer(config.kpis, null);
                Sheet.KPIs sheetInfo = new com.ibm.wbimonitor.addin.excel.Sheet.KPIs(workbook, sheet);
                // Writes the values into the existing table range using the saved column list and
                // table name.
                sheetInfo.refreshKPIsToSheet(zone, parsed,config.columns,config.name);


            }
            Logger.MethodEnd();
            
            return REFRESHED;
        }

        public void doAlerts(IRibbonControl control)
        {
            Logger.MethodStart();
            Workbook workbook = applicationObject.ActiveWorkbook;
            ServerConfig serverConfig = getServerConfig(workbook);

            // Without a usable server the handler returns quietly; getServerConfig has already
            // shown any message.
            if (serverConfig == null || serverConfig.Invalid)
            {
                return;


            }

            try
            {
                AlertAccess accessor = new AlertAccess(serverConfig);
                // The alerts form gets an AlertAccess for the resolved server and an Alerts object
                // built on the Excel application.
                Alerts alerts = new Alerts(applicationObject);
                com.ibm.wbimonitor.addin.excel.Forms.AlertsView.ShowTheForm(accessor, alerts);

            }
            catch (Exception e)
            {
                Logger.Error(" Failed to get Alert information from the specified server " + serverConfig.Address + " --\n " + e.Message+"\n"+e.StackTrace);
                String errMess = String.Format(Resources.Connect_failGetAlert,serverConfig.Address,e.Message);
                errMess = errMess.Replace("\\n", "\n");
                Forms.Util.messageShow(errMess, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Logger.MethodEnd();

        }


        private List<string> makeList(string commaString)
        {

            // Splits on commas and drops empty entries: "a,,b," gives ["a","b"]. Spaces are kept,
            // so "a, b" gives ["a"," b"].
            string[] strings = commaString.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            return new List<string>(strings);
        }

        /// <summary>
        /// Gathers the result of findSheetInstances for every worksheet in the active workbook with
        /// force off, so only tables whose interval has passed are returned.
        /// </summary>
        private List<Data.Instances> findAllInstances(bool showMessage)
        {
            
            Workbook workbook = applicationObject.ActiveWorkbook;
            List<Data.Instances> results = new List<Data.Instances>();
            Sheets sheets = workbook.Sheets;
            IEnumerator enume = sheets.GetEnumerator();
            while (enume.MoveNext())
            {
                // Sheets can include chart sheets, which the as-cast turns into null and the loop
                // skips.
                Worksheet worksheet = enume.Current as Worksheet;
                if (worksheet != null)
                    results.AddRange(findSheetInstances(showMessage,worksheet,false));
            }
            return results;

        }

         /// <summary>
         /// Reads each custom property whose name starts with INSTANCES_PROP as JSON table
         /// settings. The property is deleted if no table with that title exists on the sheet.
         /// Otherwise the settings are returned, tagged with the sheet, when force is set or the
         /// refresh interval has passed.
         /// </summary>
         public List<Data.Instances> findSheetInstances(bool showMessage, Worksheet sheet, bool force)
        {
            List<Data.Instances> results = new List<Data.Instances>();
            CustomProperties props = sheet.CustomProperties;
            // A copy is enumerated: deleting from the live collection would skip the next property.
            IEnumerator en = props.Cast<CustomProperty>().ToList().GetEnumerator();
            while (en.MoveNext())
            {
                CustomProperty prop=(CustomProperty) en.Current;
                String key = prop.Name;
                if (key.StartsWith(Constants.INSTANCES_PROP))
                {
                    // The property value is parsed as JSON into a Data.Instances object.
                    Data.Instances instances = ModelUtil.CreateFromJson((String)prop.Value);
                    ListObject lo = null;
                    try
                    {
                        lo = sheet.ListObjects[instances.userTitle];
                    }
                    catch
                    { }

                    if (lo == null)
                    {
                        if (showMessage)
                        {
                            string tableErr = String.Format(Resources.Connect_tableNotInSheet, instances.userTitle);
                            com.ibm.wbimonitor.addin.excel.Forms.Util.messageShow(tableErr, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // The table config is dropped for good once its ListObject can no longer
                        // be found by title.
                        prop.Delete();
                    }
                    else
                    {
                        try
                        {
                            if (instances != null)
                            {

                                // lastUpdate is compared against UTC ticks of 100 ns each. A value
                                // of 0 makes diff 0, so such a table qualifies only when forced or
                                // when the computed threshold is negative.
                                long lastUpdate = instances.lastUpdate;

                                DateTime now = DateTime.Now;
                                now = now.ToUniversalTime();
                                long ticks = now.Ticks;
                                long diff = ticks - lastUpdate;
                                if (lastUpdate == 0)
                                    diff = 0;
                                Logger.Trace(" The amount of time that has passed since last update is:" + diff);

                                // Uses the field's RefreshRate. A parse failure is caught below,
                                // the error is logged, and the table is left out of the list.
                                long refreshRate = long.Parse(serverConfig.RefreshRate);
                                // Minutes become ticks (60000 ms times 10000 ticks per ms). For a
                                // rate of 5 that is 3,000,000,000 ticks minus 20,000,000, or 298
                                // seconds, so a table updated 299 seconds ago is refreshed.
                                refreshRate = refreshRate * 60000 * 10000 - 20000000; // allow 2 seconds worth of go-time
                                Logger.Trace(" The refresh rate is :" + refreshRate);

                                if (refreshRate < diff || force)
                                {
                                    
                                    // The sheet is attached so callers know where the table lives.
                                    instances.sheet = sheet;
                                    results.Add(instances);

                                }
                                else
                                {
                                    Logger.Trace(" Instances table not being added to the list:" + instances.userTitle);
                                }

                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Error(" Problem with the table information, refresh not able to determine if table should be refreshed error:" + e.Message);

                        }
                    }

                }

                    
            }
            return results;
        }

         /// <summary>
         /// Like findSheetInstances, but for properties starting with KPIS_PROP holding KPI table
         /// settings, keyed by config.name. It has no time check and no force.
         /// </summary>
         private List<KPIConfig> findSheetKPIs(bool showMessage, Worksheet sheet)
        {
            List<KPIConfig> results = new List<KPIConfig>();
            CustomProperties props = sheet.CustomProperties;
            // A copy is enumerated: deleting from the live collection would skip the next property.
            IEnumerator en = props.Cast<CustomProperty>().ToList().GetEnumerator();
            while (en.MoveNext())
            {
                CustomProperty prop = (CustomProperty)en.Current;
                String key = prop.Name;
                if (key.StartsWith(Constants.KPIS_PROP))
                {
                    // The property value is parsed as JSON into a KPIConfig.
                    KPIConfig config = ModelUtil.CreateKPIConfigFromJson((String)prop.Value);
                    ListObject lo = null;
                    try
                    {
                        lo = sheet.ListObjects[config.name];
                    }
                    catch
                    { }

                    if (lo == null)
                    {
                        if (showMessage)
                        {
                            string tableErr = String.Format(Resources.Connect_tableNotInSheet, config.name);
                            com.ibm.wbimonitor.addin.excel.Forms.Util.messageShow(tableErr, Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // As with instances, a KPI config whose table is gone is deleted from the
                        // sheet's custom properties.
                        prop.Delete();
                    }
                    else
                    {

                        if (config != null)
                        {

                            results.Add(config);

                        }

                    }

                }


            }
            return results;
        }

        /// <summary>
        /// Makes up to three passes, each re-reading ServerConfig so settings saved in between are
        /// picked up. A stored address is copied into the workbook. Otherwise a workbook address
        /// without a password is stored back. Otherwise the first two passes open the Server
        /// dialog, and the third shows a failure message and returns that config anyway, leaving
        /// callers to check Invalid.
        /// </summary>
        private ServerConfig getServerConfig(Workbook workbook)
        {
            Logger.MethodStart();

            ServerConfig serverConfig = null;
            int count = 0;
            bool good = false;
            while (!good)
            {
                count++;
                

                serverConfig = new ServerConfig();
                if (serverConfig.Address != null && serverConfig.Address.Length > 0)
                {
                    good = true;
                    // Copies the address into the workbook so it can supply the settings later
                    // when none are stored.
                    Forms.Util.putServerAddressProp(workbook, serverConfig);
                    Logger.Trace(" Using server address:" + serverConfig.Address+"  putting into worksheet");
                }
                else
                {
                    Logger.Trace(" Not find server address in registry, look to the workbook");
                    if (Forms.Util.getServerAddressProp(workbook, serverConfig))
                    {
                        Logger.Trace(" Found in workbook address=" + serverConfig.Address + "  checking on password");
                        if (!serverConfig.UsingPassword)
                        {
                            // Persists the settings found in the workbook, so later new
                            // ServerConfig calls find the address directly.
                            serverConfig.store();
                            good = true;
                            Logger.Trace(" Password not required, updated registry with workbook info");
                        }
                        else
                        {
                            // With a password required, the workbook settings alone are not enough
                            // and the dialog is shown on this pass.
                            Logger.Trace(" Password is required...will have to show the server config screen");
                        }
                    }
                    if (!good)
                    {
                        // count reaches 3 only after two dialog attempts have failed.
                        if (count > 2)
                        {
                            Forms.Util.messageShow(Resources.Connect_failGetServerInfo,
                                       Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            good = true;
                            Logger.Error(" Unable to get server information");
                        }
                        else
                        {
                            Server server = new Server(serverConfig,this);
                            // Incomplete is set before showing the dialog, so the pass counts as
                            // good only if the dialog turns it off.
                            server.Incomplete = true;
                            server.ShowDialog();
                            good = !server.Incomplete;
                            if (good)
                            {
                                Forms.Util.putServerAddressProp(workbook, serverConfig);
                            }
                            Logger.Trace(" Server dialog returned:" + good);
                        }

                    }
                }

            }
            Logger.MethodEnd();

            return serverConfig;
        }

        private Object RefreshLock
        {
            // Exposes the same object AutoRefresh locks on.
            get { return refreshLock; }
        }
        /// <summary>
        /// Event-handler signature that clears refreshRunning without taking refreshLock.
        /// </summary>
        public void AutoDisposed(Object source, EventArgs e)
        {
            refreshRunning = false;
        }

        /// <summary>
        /// Elapsed handler for the timer. A System.Timers.Timer with no SynchronizingObject raises
        /// Elapsed on a thread-pool thread, so ticks can overlap; the refreshRunning check lets
        /// only one run proceed.
        /// </summary>
        public void AutoRefresh(Object source, ElapsedEventArgs e)
        {
            Logger.MethodStart();
            if (shuttingDown)
            {
                Logger.MethodEndAbort();
                return;
            }
            // Prevent reentrancy
            lock (refreshLock)
            {
                if (refreshRunning)
                {
                    Logger.MethodEndAbort();
                    return;
                }
                refreshRunning = true;
            }
            Logger.Trace(" ****** refresh starting in 4");
            // Four one-second pauses, each logged as a countdown, so the refresh begins about four
            // seconds after the tick.
            Thread.Sleep(1000);
            Logger.Trace(" ****** refresh starting in 3");

            Thread.Sleep(1000);
            Logger.Trace(" ****** refresh starting in 2");

            Thread.Sleep(1000);
            Logger.Trace(" ****** refresh starting in 1");

            Thread.Sleep(1000);
            Logger.Trace(" ******  S T A R T I N G  ******");
            try
            {
                // Unlike getServerConfig this path never prompts; without a stored address it
                // clears the flag and gives up for this tick.
                ServerConfig serverConfig = new ServerConfig();
                if (serverConfig.Address != null && serverConfig.Address.Length > 0)
                {
                    Logger.Trace(" Auto Refresh using server address:" + serverConfig.Address);
                }
                else
                {
                    Logger.Trace(" No server config");
                    lock (refreshLock)
                    {
                        refreshRunning = false;
                    }
                    Logger.MethodEndAbort();
                    return;
                }

                Logger.Trace(" Have a server config and now getting workbook and active sheet");
                Workbook workbook = applicationObject.ActiveWorkbook;
                Worksheet sheet = (Worksheet)workbook.ActiveSheet;


                Sheets sheets = workbook.Sheets;
                IEnumerator enume = sheets.GetEnumerator();
                while (enume.MoveNext())
                {
             
                    if (shuttingDown)
                    {
                        break;
                    }
                    Worksheet ws = enume.Current as Worksheet;
                    // A chart sheet holds no tables.
                    if (ws == null)
                    {
                        continue;
                    }

                    // Only the sheet that was active when the run began gets the in-use check
                    // against the active cell.
                    Boolean activeSheet = ws.Equals(sheet);
                    try
                    {
                        // Runs silently: verbose and report_none are false, so no dialogs appear.
                        // A failure on one sheet is logged and the loop moves on.
                        kpiRefreshSheet(workbook, ws, false, activeSheet,false);

                    }
                    catch (Exception eh)
                    {
                        Logger.Error(" Problem with the Auto Refresh for KPI's :" + eh.Message + " \n\n" + eh.StackTrace);
                    }
                    if (shuttingDown)
                    {
                        break;
                    }
                    try
                    {
                        // force is false, so only instance tables whose refresh interval has
                        // passed are fetched.
                        instancesRefreshSheet(ws, workbook, false, activeSheet,false,false);

                    }
                    catch (Exception eh)
                    {
                        Logger.Error(" Problem with the Auto Refresh for Instances :" + eh.Message + " \n\n" + eh.StackTrace);
                    }

                }
                

                // Drops the COM references and collects so Excel objects held by this run can be
                // released.
                workbook = null;
                sheet = null;
                GC.Collect();
                Logger.Trace(" Cleaned up workbook and worksheet");

            }
            catch (Exception eh)
            {
                Logger.Error(" Problem in auto refresh :" + eh.StackTrace);
            }
            // Reached on every path that got past the lock, including caught errors, so the next
            // tick can run.
            lock (refreshLock)
            {
                refreshRunning = false;
            }
            Logger.MethodEnd();
        }
       
    }
}
