/*
 * Writes monitoring-model instance data into Excel worksheet tables and keeps those tables in step
 * on later updates and refreshes. insertHeadingsToSheet adds a sheet with a four-row title block,
 * and insertColumnHeadings builds the hidden instance id column, an optional hidden version
 * column, the metric headings and a named table. updateInstancesToSheet then fills that table, or
 * matches and rewrites its existing rows. When a ModelAccess is supplied, pages of instances are
 * fetched on BackgroundWorker threads while the calling thread writes the previous page; the two
 * sides coordinate through the static worker_status and the currentInstances field. Each table's
 * settings live in a sheet custom property keyed by a prefix plus the table title, and
 * getExistingInstanceSheets reads these back and repairs them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Globalization;

using stdole;
using System.Collections;

using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

using com.ibm.wbimonitor.addin.excel.Util;
using System.ComponentModel;
using System.Resources;


namespace com.ibm.wbimonitor.addin.excel.Sheet
{
    /// <summary>
    /// Works on one target sheet at a time, held in the sheet field. Caches number formats per
    /// metric for as long as the object lives.
    /// </summary>
    public class Instances
    {

        public static readonly string COPYRIGHT = "Copyright Example Corp 2008, 2010.";

        /// <summary>
        /// Fetch states. A worker fetch moves from RUNNING to COMPLETE through bw_completed, while
        /// bw_doWork sets FAILED once its retries run out. worker_status is static, so every
        /// Instances object shares one status.
        /// </summary>
        static int NONE		= 0;
        static int COMPLETE = 1;
        static int RUNNING  = 2;
        static int FAILED = 3;
        static int worker_status = NONE;

        /// <summary>
        /// Target of the update and heading methods. Set by insertHeadingsToSheet or by the
        /// one-argument updateInstancesToSheet; the other overloads use whatever it already holds.
        /// </summary>
        public Worksheet sheet;
        public Workbook workbook;
        /// <summary>
        /// Passed for every optional COM parameter that is left out.
        /// </summary>
        private Object missing = System.Type.Missing;

        /// <summary>
        /// When non-null, the update pages instances in from the server instead of writing
        /// instances.instances directly. Only the five-argument overload sets it, and it stays set
        /// for later calls on the same object.
        /// </summary>
        private Data.ModelAccess modelAccess;
        /// <summary>
        /// Latest fetched page, handed over from tempInstances by makeCurrent when a worker
        /// completes.
        /// </summary>
        private Data.Instances currentInstances;
        /// <summary>
        /// Table definition from the last update call. bw_doWork also passes it to the server as
        /// the request.
        /// </summary>
        private Data.Instances instances;
        /// <summary>
        /// Written by bw_doWork on the worker thread, and null when the fetch gave nothing back.
        /// </summary>
        private Data.Instances tempInstances;
        /// <summary>
        /// The page currently being written to the sheet.
        /// </summary>
        private Data.Instances useInstances;
        /// <summary>
        /// Page number and page size for the next fetch. Both are set before RunWorkerAsync starts
        /// the worker and are read inside bw_doWork.
        /// </summary>
        private int bw_page;
        private int bw_pageSize;
        private BackgroundWorker bw;

        /// <summary>
        /// Monitor object for makeCurrent's hand-over of the fetched page.
        /// </summary>
        string lockObject = "lockObject";

        /// <summary>
        /// 86,400,000 milliseconds. Dividing a millisecond duration by this gives a fraction of a
        /// day, which is how Excel measures time. For example, 3,600,000 ms becomes 0.041666.
        /// </summary>
        public static readonly double MILLISINDAY = 1000.0 * 24.0 * 60.0 * 60.0;

        /// <summary>
        /// Polled by the internal update between steps and once per instance. The internal update
        /// resets it to false at its start, so it only takes effect when set while a run is in
        /// progress.
        /// </summary>
        bool cancel = false;

        readonly string LOCALIZED_SHOW_STRING = Properties.Resources.Instances_Localized.Trim();

        /// <summary>
        /// Supplies the per-type number formats, the page size and the retry count. Both
        /// constructors call loadFormats before any formatting happens.
        /// </summary>
        Data.ServerConfig serverConfig = new Data.ServerConfig();

        // cache the format found for a metric, BWMON-2816
        Hashtable formatters = new Hashtable();

        /// <summary>
        /// Binds to an existing sheet, for example one found by getExistingInstanceSheets.
        /// </summary>
        public Instances(Worksheet sheet, Workbook workbook)
        {
            this.workbook = workbook;
            this.sheet = sheet;

            serverConfig.loadFormats();
        }

        /// <summary>
        /// Leaves sheet null until insertHeadingsToSheet or the one-argument updateInstancesToSheet
        /// assigns it.
        /// </summary>
        public Instances(Workbook workbook)
        {
            this.workbook = workbook;

            serverConfig.loadFormats();
        }

        public bool Cancel
        {
            get { return cancel; }
            set { cancel = value; }
        }


        /// <summary>
        /// Compares the name ordinally and case-sensitively with every sheet's name. The loop keeps
        /// going after a match, and the method returns true if any sheet has that name.
        /// </summary>
        public bool isNameBeingUsed(string name)
        {

            bool foundIt = false;
            foreach (Worksheet sheetW in workbook.Worksheets)
            {
                if (name.Equals(sheetW.Name))
                    foundIt = true;
            }
            return foundIt;
        }

        /// <summary>
        /// Rebuilds one Data.Instances for each instances property found on any sheet. A property
        /// whose table no longer exists is deleted, and names follow a sheet the user renamed. The
        /// column list is rebuilt from the table's actual columns, and an instance is flagged as in
        /// use when the active cell sits inside its table.
        /// </summary>
        public List<com.ibm.wbimonitor.addin.excel.Data.Instances> getExistingInstanceSheets()
        {
            List<Data.Instances> instances = new List<Data.Instances>();
            foreach (Worksheet sheetW in workbook.Worksheets)
            {
                CustomProperties customProperties = sheetW.CustomProperties;
                // A copy is enumerated: deleting from the live collection would skip the next property.
                foreach (Microsoft.Office.Interop.Excel.CustomProperty prop in customProperties.Cast<Microsoft.Office.Interop.Excel.CustomProperty>().ToList())
                {
                    String name = prop.Name;
                    // if starts with the monitor/instance prefix
                    if (name.StartsWith(Constants.INSTANCES_PROP))
                    {
                        // Each property value holds the saved table settings. Deserialising them
                        // gives the title, the model and the metric list.
                        Data.Instances instance = Data.ModelUtil.CreateFromJson((String)prop.Value);
                       
                        // check if there is actually a table there, if not then delete the saved setting
                        Microsoft.Office.Interop.Excel.ListObject table = null;
                        // The ListObjects indexer throws when no table has that name. The empty
                        // catch leaves table null, so the stale property is deleted just below.
                        try
                        {
                            table = sheetW.ListObjects[instance.userTitle];
                        }
                        catch { 
                        }
                        if (table == null)
                        {
                            prop.Delete();
                            continue;
                        }         
             
                        if (instance != null)
                        {
                            instance.sheet = sheetW;

                            Logger.Trace("The worksheet is called " + sheetW.Name + " and the usertitle is " + instance.userTitle);
                            // If the user renamed the sheet, the sheet name becomes the table
                            // title from here on, and the table and its saved setting follow it.
                            if (!sheetW.Name.Equals(instance.userTitle))
                            {
                                // change the name by which the sheet is known to BIRT Monitor 
                                instance.userTitle = sheetW.Name;                            
                                // The table and the property are renamed before the value is
                                // rewritten, so the stored settings carry the new title. A sheet
                                // renamed from "Orders" to "Orders Q1" ends up with a table named
                                // "Orders Q1" and a property named with the prefix plus "Orders
                                // Q1".
                                table.Name = sheetW.Name;
                                prop.Name = Constants.INSTANCES_PROP + sheetW.Name;
                                prop.Value = instance.getPropString();
                            }

                            instances.Add(instance);
                            // Only the active sheet can have the active cell inside its table, so
                            // only that sheet is tested for overlap.
                            Worksheet activeSheet = (Worksheet)workbook.ActiveSheet;
                          
                            if (sheetW.Equals(activeSheet))
                            {
                                Microsoft.Office.Interop.Excel.Range tableRange = table.Range;
                                Microsoft.Office.Interop.Excel.Range activeCell = sheetW.Application.ActiveCell;
                                // Application.Intersect accepts up to thirty ranges. Here only two
                                // are given, the rest are Type.Missing, and the result is null
                                // when the active cell lies outside the table.
                                Microsoft.Office.Interop.Excel.Range overlap = sheetW.Application.Intersect(
                                       tableRange, activeCell,
                                       missing, missing, missing, missing, missing, missing, missing,
                                       missing, missing, missing, missing, missing, missing, missing,
                                       missing, missing, missing, missing, missing, missing, missing,
                                       missing, missing, missing, missing, missing, missing, missing);
                                // The instance is still added to the returned list; only the inUse
                                // flag and the message mark it.
                                if (overlap != null)
                                {
                                    string message = string.Format(Properties.Resources.Connect_tableInUse, instance.userTitle).Replace("\\n", "\n");
                                    Forms.Util.messageShow(message, Properties.Resources.MessageBox_ERROR, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                                    instance.inUse = true;
                                }
                            }
                            // ensure the column names are those in the model
                            List<Data.DisplayName> userMetricNames = new List<Data.DisplayName>();     
                            // The metric list ends up in the table's column order. A saved metric
                            // with a column of the same display name is reused and marked
                            // existingColumn. Saved metrics with no column drop out. Any other
                            // column becomes a user column, except the instance id and version
                            // columns.
                            foreach (ListColumn column in table.ListColumns) {
                                // check whether the columns are in the instance or are just added later, and readon it
                                bool found = false;
                                foreach (Data.DisplayName dn in instance.userMetricNames)
                                {
                                    if(column.Name.Equals(dn.displayName)) {
                                        dn.existingColumn = true;
                                        userMetricNames.Add(dn);
                                        found = true;
                                        break;
                                    }
                                }
                                if(!found) {
                                    // don't add the extra columns later if this is the instanceid column
                                    if (column.Name.Equals(Properties.Resources.Alerts_instanceid))
                                    {
                                        continue;
                                    }

                                    // dont't add the version column later
                                    if (column.Name.Equals(Properties.Resources.KPI_col_version))
                                    {
                                        continue;
                                    }


                                    Data.DisplayName dnNew = new Data.DisplayName();
                                    dnNew.displayName = column.Name;
                                    dnNew.dataName = column.Name;
                                    // A data index of -2 marks a user-added column. Entries typed
                                    // USER_COLUMN are skipped when values are written, so the
                                    // user's content in them is kept.
                                    dnNew.dataIndex = -2;
                                    dnNew.type = Constants.USER_COLUMN;
                                    dnNew.existingColumn = true;
                                    userMetricNames.Add(dnNew);
                                }
                            }
                            instance.userMetricNames = userMetricNames;      
                        }
                    }
                }
            }
            return instances;
        }

        /// <summary>
        /// Adds a new worksheet and makes it this.sheet, names it after the table title, and writes
        /// four label/value rows: title, model, version and server name. It must run before
        /// insertColumnHeadings, which writes to this.sheet.
        /// </summary>
        public  void insertHeadingsToSheet(Data.Instances instances, int rowStart
            , int columnStart)
        {
            // ensure en-US format
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            Excel.Worksheet sheet = (Excel.Worksheet)workbook.Worksheets.Add(missing, missing, missing, missing);
            this.sheet = sheet;

            int rowDisplay = rowStart;

            // also insert a field for the version if multiple versions is required
            int shiftVersion = 1;
            // The labels move right past the hidden columns. With columnStart 1 they go in column
            // B and the values in C; with all versions they go in C and D.
            if (instances.allVersions)
                shiftVersion = 2;

            // Excel refuses a name another sheet already uses; callers can test the name first
            // with isNameBeingUsed.
            sheet.Name = instances.userTitle;

            sheet.Cells[rowDisplay, columnStart + shiftVersion] = Properties.Resources.Instances_name;
            sheet.Cells[rowDisplay++, columnStart + shiftVersion + 1] = instances.userTitle;
            sheet.Cells[rowDisplay, columnStart + shiftVersion] = Properties.Resources.AlertBody_Model_ID;
            sheet.Cells[rowDisplay++, columnStart + shiftVersion + 1] = instances.modelname;
            sheet.Cells[rowDisplay, columnStart + shiftVersion] = Properties.Resources.Instances_MV;
            String versionid = instances.versionid;
            if (instances.allVersions)
                versionid = Properties.Resources.AllVersions;
            // The leading apostrophe makes Excel keep the version id as text, so a numeric-looking
            // id is not turned into a number.
            sheet.Cells[rowDisplay++, columnStart + shiftVersion + 1] = "'" + versionid;
            sheet.Cells[rowDisplay, columnStart + shiftVersion] = Properties.Resources.Instances_MC;
            sheet.Cells[rowDisplay++, columnStart + shiftVersion + 1] = instances.mcname;

            // Covers the whole title block: four rows, label plus value.
            Range titleRange = sheet.Cells[rowStart, columnStart + shiftVersion];
            titleRange = titleRange.get_Resize(4, 2);
            try
            {
                // A workbook without a style named "Heading 1" throws here. The headings are then
                // left unstyled and the method carries on.
                titleRange.Style = "Heading 1";
            }
            catch (Exception e)
            {
                Logger.Error("Problem styling the headings messagage:" + e.Message);
                Logger.Trace(" Heading style not found ...not using a style");
                
            }
        }

        /// <summary>
        /// Targets the sheet recorded on the instances by getExistingInstanceSheets, then refreshes
        /// without inserting columns.
        /// </summary>
        public bool updateInstancesToSheet(Data.Instances instances)
        {
            sheet = instances.sheet;
            return updateInstancesToSheet(instances, true, false, null);
        }

        /// <summary>
        /// Unlike the one-argument update, this overload writes to whatever sheet is already set
        /// and discards the result.
        /// </summary>
        public void refreshInstancesToSheet(Data.Instances instances)
        {
            // default to update existing instances
            updateInstancesToSheet(instances, true, false, null);
        }

        public bool updateInstancesToSheet(Data.Instances instances, bool refresh)
        {
            return updateInstancesToSheet(instances, refresh, false, null);
        }

        /// <summary>
        /// Storing modelAccess makes the internal update fetch instances page by page from the
        /// server.
        /// </summary>
        public bool updateInstancesToSheet(Data.ModelAccess modelAccess, Data.Instances instances, bool refresh, bool update, BackgroundWorker worker)
        {
            this.modelAccess = modelAccess;
            return updateInstancesToSheet(instances, refresh, update, worker);
        }
       
        /// <summary>
        /// Wraps the internal update. For inserts and updates it switches to manual calculation and
        /// turns off screen updating, then restores both afterwards. On update it rewrites the
        /// settings property, and in every mode it finally stores the property again with the final
        /// state. Returns the internal result, which is false when the internal step was skipped,
        /// threw, hit cancel or failed to fetch.
        /// </summary>
        public bool updateInstancesToSheet(Data.Instances instances, bool refresh, bool update, BackgroundWorker worker)
        {
            // Effective count is the smaller of the records available and the user's limit. For
            // example, 5000 records with a limit of 1000 gives 1000. Here it only feeds the log
            // lines.
            int maxInstances = instances.recordCount;
            if (instances.maxInstances < maxInstances)
                maxInstances = instances.maxInstances;
            Logger.Info("Starting insert/update/refresh with instances:" + maxInstances);
            // ensure en-US format
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");


            
            CustomProperties props = sheet.CustomProperties;

            // Captured so the status bar visibility and the calculation mode can be put back at
            // the end.
            bool currentStatusBar = sheet.Application.DisplayStatusBar;
            Microsoft.Office.Interop.Excel.XlCalculation currentCalc = workbook.Application.Calculation;
            // A refresh leaves calculation and screen updating as the user had them.
            if (!refresh)
            {
                try
                {
                    // set manual calculation on
                    workbook.Application.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
                }
                catch
                {
                    Logger.Trace(" problem with setting the manual calculation of the sheet");
                }
                // turn off screen updating
                workbook.Application.ScreenUpdating = false;
            }

            this.instances = instances;

            bool success = true;

            // On update the saved property is replaced at once, so the stored settings already
            // carry the new metric list while rows are written.
            if (update)
            {
                try
                {
                    // ensure that the instances custom property is up to date
                    // remove it
                    foreach (Microsoft.Office.Interop.Excel.CustomProperty prop in props)
                    {
                        String name = prop.Name;
                        if (name.Equals(Constants.INSTANCES_PROP + instances.userTitle))
                        {
                            prop.Delete();
                            // reset the lastupdate to 0, since now it'll be fetched from the server
                            instances.lastUpdate = 0;  
                            // save the list of metric for this sheet
                            Logger.Trace(" 1-User instance table =" + instances.getPropString());
                            props.Add(Constants.INSTANCES_PROP + instances.userTitle, instances.getPropString());
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Warning(" problem with the update or insert  " + e.Message);
                    Logger.Warning(e.StackTrace);
                    success = false;
                }
            }
            // Stays false when the property rewrite failed, because the internal step is then
            // skipped.
            bool internSuccess = false;
            try
            {
                if(success)
                    internSuccess = updateInstancesToSheet_internal(instances, refresh, update, worker);
            }
            catch (Exception e)
            {
                Logger.Warning(" problem with the update or insert  " + e.Message);
                Logger.Warning(e.StackTrace);
            }
            // The old property for this title is removed, so the Add further down leaves one
            // current property for the table. Each delete failure is logged and the loop goes on.
            if (update || refresh)
            {
                foreach (Microsoft.Office.Interop.Excel.CustomProperty prop in props)
                {
                    String name = prop.Name;
                    if (name.Equals(Constants.INSTANCES_PROP + instances.userTitle))
                    {

                        try
                        {
                            prop.Delete();
                        }
                        catch (Exception e)
                        {
                            Logger.Warning(" unable to delete the property " + e.Message);
                            Logger.Warning(e.StackTrace);
                        }
                    }
                }
                try
                {
                    if (update)
                        sheet.Application.StatusBar = Properties.Resources.Instances_upd_complete + instances.userTitle;
                    else
                        sheet.Application.StatusBar = Properties.Resources.Instances_Refresh_Complete + instances.userTitle;
                }
                catch (Exception e)
                {
                    Logger.Warning(" unable to update the status message " + e.Message);
                    Logger.Warning(e.StackTrace);
                }
            }
            else
            { 
                    try
                    {
                        // update status bar
                        sheet.Application.StatusBar = Properties.Resources.Instances_insertComplete + instances.userTitle;
                    }
                    catch (Exception e)
                    {
                        Logger.Warning(" unable to update the status message " + e.Message);
                        Logger.Warning(e.StackTrace);
                    }
            }
            // Restored only in the modes that changed these settings.
            if (!refresh)
            {
                // reinstate the calculation type
                try
                {
                    workbook.Application.Calculation = currentCalc;
                }
                catch {
                    Logger.Trace(" problem with reinstating the old calculation setting");    
                }
                workbook.Application.ScreenUpdating = true;
            }

            // save the list of metric for this sheet
            string instancesForPropString = instances.getPropString();
            Logger.Trace(" 2 - User instance table =" + instancesForPropString);
            try
            {
                    props.Add(Constants.INSTANCES_PROP  + instances.userTitle, instancesForPropString);
            }
            catch (Exception e)
            {
                Logger.Warning(" unable to add the property " + e.Message);
                Logger.Warning(e.StackTrace);
            }
            // Setting StatusBar to false hands the status bar back to Excel's own messages.
            sheet.Application.DisplayStatusBar = currentStatusBar;
            sheet.Application.StatusBar = false;

            Logger.Info("Completed instances:" + maxInstances);
                
            return internSuccess;            
        }

        /// <summary>
        /// Carries out the write in stages. It drops deleted metric columns, resolves each metric's
        /// data index and table column, adds missing columns on update, writes one row per instance
        /// page by page, and then removes old rows that no instance matched. Returns false on
        /// cancel or on a failed fetch; the table lookup throws if no table is named after the
        /// title.
        /// </summary>
        public  bool updateInstancesToSheet_internal(Data.Instances instances, bool refresh, bool update, BackgroundWorker worker)
        {
            Logger.MethodStart();

            bool localized = true;

            // The instances' localized flag is cleared, while the local localized flag, which
            // stays true in this method, enables per-cell formatting.
            instances.localized = false;
            long startTicks;
            // Taken in UTC ticks. This becomes the lastUpdate value that the wrapper saves into
            // the sheet property.
            startTicks = DateTime.Now.ToUniversalTime().Ticks;
            instances.lastUpdate = startTicks;   
            
            // change the wait status to started
            String name = "insert";
            // Used only to label log messages.
            if (refresh)
                name = "refresh";
            else if (update)
                name = "update";
            
            cancel = false;
            Forms.Status statusDisplay = new Forms.Status();
            statusDisplay.State = 4;
            if (!refresh)
                statusDisplay.Message = Properties.Resources.Instances_inserting_worksheet;
            else
                statusDisplay.Message = Properties.Resources.InstancesProgress_Instances_Progress;

            if (worker != null)
                worker.ReportProgress(5, statusDisplay);


            // The table is found by its title; the indexer throws when no table has that name.
            ListObject table = sheet.ListObjects[instances.userTitle];

            if (!refresh)
                sheet.Activate(); // set focus on the sheet

            // On update, the columns of the metrics taken off the table's list leave the table.
            if (update && instances.userDeleteMetricNames != null)
            {
                // Columns are matched by display name. The inner loop stops after the first delete
                // because the column collection has just changed.
                foreach (Data.DisplayName metric in instances.userDeleteMetricNames)
                {
                    foreach (ListColumn column in table.ListColumns)
                    {
                        if (column.Name.Equals(metric.displayName))
                        {
                            column.Delete();
                            break;
                        }
                    }
                }
            }

            // Counted after the column deletions and before any row is added. Rows 1 to this count
            // are the only ones that can be matched, and the only ones that can be removed at the
            // end.
            int previousListRows = table.ListRows.Count;
          
            if (cancel)
            {
                Logger.Trace(name + ":Cancel flag seen...exiting");
                Logger.MethodEndAbort();
                return false;
            }

            // Data columns start after the instance id column, and also after the version column
            // when all versions are shown.
            int colOffset = 1;
            if (instances.allVersions)
                colOffset = 2;
            int count = 1;
            // get the valuesOffsets
            foreach (Data.DisplayName metric in instances.userMetricNames)
            {
                metric.dataIndex = -1;
                metric.columnIndex = -1;
                if (!metric.type.Equals(Constants.USER_COLUMN))
                {
                    // find value in the values of the instance 
                    for (int i = 0; i < instances.metricNames.Count; i++)
                    {
                        if (metric.dataName.Equals(instances.metricNames[i]))
                        {
                            metric.dataIndex = i;
                            break;
                        }
                    }
                }
                if (metric.dataIndex == -1) {
                    Logger.Error(name + ": metric was not found in list, name:" + metric.dataName);
                }

                foreach (ListColumn column in table.ListColumns)
                {
                    if (column.Name.Equals(metric.displayName))
                    {
                        metric.columnIndex = column.Index;
                        // The width is remembered so it can be put back after new columns are
                        // inserted.
                        metric.width = column.Range.ColumnWidth;
                        Logger.Trace(name + ":found metric column:" + metric.dataName + " using table column:" + column.Index + " width:" + column.Range.ColumnWidth);
                        break;
                    }
                }
                count++;
            }

            if (cancel)
            {
                Logger.Trace(name + ":Cancel flag seen...exiting");
                Logger.MethodEndAbort();
                return false;
            }

            if (cancel)
            {
                Logger.Trace(name + ":Cancel flag seen...exiting");
                Logger.MethodEndAbort();
                return false;
            }

            // increment each column by the "column offset" == 1 or 2 for Instance Version
            count = 1;

            // Second pass. Every metric looks its column up again, because an insertion earlier in
            // this loop shifts the indexes of later columns. On update, a metric with no column
            // gets one.
            foreach (Data.DisplayName metric in instances.userMetricNames)
            {



                // check if the metric has a column, and if not then add one
                foreach (ListColumn column in table.ListColumns)
                {
                    if (column.Name.Equals(metric.displayName))
                    {
                        metric.columnIndex = column.Index;
                        Logger.Trace(name + ":found metric column:" + metric.dataName + " using table column:" + column.Index);  
                        break;
                    }
                }
                if (metric.columnIndex == -1 && update)
                {
                    // The position follows the metric's place in the list. With all versions
                    // shown, the third metric goes to table column 3 + 2 = 5, after the id, the
                    // version and the first two metrics. A position past the end appends the
                    // column instead.
                    int insertIndex = count + colOffset;
                    Logger.Trace(" insertIndex:" + insertIndex + "   count:" + count + "  colOffset:" + colOffset);
                    // format computed from widget
                    ListColumn columnNew = null;
                    if (insertIndex > table.ListColumns.Count)
                    {
                        columnNew = table.ListColumns.Add(missing);
                    }
                    else
                    {
                        columnNew = table.ListColumns.Add(insertIndex);
                    }
                    // Marks the new column so the rows written below apply formatRange to its
                    // cells.
                    metric.format = true;
                    columnNew.Name = metric.displayName;
                    metric.columnIndex = insertIndex; // start at column A not at the table in position A
                    //  apply the formatters
                    Range r = columnNew.Range;

                    // formatters for newly added colums is the widget 
                    Range widget = sheet.Cells[r.Row + 1, r.Column] as Range;
                    int columnWidth = formatRange(metric, widget);
                    // adjust the widths
                    if (columnWidth > 0)
                        r.ColumnWidth = columnWidth;
                    Logger.Trace(name + ": Metric:" + metric.dataName + " has been inserted using column:" + metric.columnIndex);
                }
                count++;

            }
            // Only metrics whose column existed in the first pass have a width. The width is
            // reapplied through the column's current index, which may have moved.
            foreach (Data.DisplayName metric in instances.userMetricNames)
            {
                if (metric.width != null)
                {
                    ListColumn column = table.ListColumns[metric.columnIndex];
                    column.Range.ColumnWidth = metric.width;
                    Logger.Trace(name + ": setting the width of existing column:" + metric.dataName + " to:" + metric.width);
                }
            }
            if (cancel)
            {
                Logger.Trace(name + ":Cancel flag seen...exiting");
                Logger.MethodEndAbort();
                return false;
            }

            Logger.Trace(name + ":Starting the metric data update");
            // One-based count of instances written, used for progress reports.
            int next = 1;
            // records[k] turns true when old table row k matches an instance. Index 0 is unused,
            // hence the size of count + 1.
            bool[] records = new bool[previousListRows + 1];
            int numberInserted = table.ListRows.Count;
            int garbageCount = 0;
            // True only for a plain insert. The first row then gets formatRange, and later rows
            // copy that row's format.
            bool firstTime = true;
            if (update || refresh)
                firstTime = false;
            // Used only on insert. Rows are written straight to sheet rows 8, 9 and so on,
            // starting in column B, and on update and refresh the positions of the added table
            // rows are used instead.
            int sheetRow = 8;  // beginning of the table
            int sheetColumnOffset = 2;
            int page = 1;
            int pageSize = serverConfig.PageSize;
            int currentInstance = 1;
            bool runLoopFinished = false;
            // Recomputed here and again after each page arrives, from the record count that page
            // reports.
            int maxInstances = instances.recordCount;
            if (instances.maxInstances < maxInstances)
                maxInstances = instances.maxInstances;
            if(modelAccess != null){
                bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler(bw_doWork);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_completed);
                bw.WorkerSupportsCancellation = true;
                // The first page is fetched on a background worker at once; page then points to
                // the next page to request. The status is RUNNING before the worker starts, so a
                // fetch that completes at once still moves it to COMPLETE.
                bw_page = page++;
                bw_pageSize = pageSize;
                worker_status = RUNNING;
                bw.RunWorkerAsync("Get first instances");
            }

            // Each pass waits for the page being fetched, requests the one after it, and writes
            // the page that arrived. Without modelAccess there is a single pass over
            // instances.instances.
            while (!runLoopFinished)
            {
                if (modelAccess != null)
                {
                    
                    // Polls every 200 ms. A cancel during the wait asks a busy worker to stop and
                    // returns false.
                    while (worker_status == RUNNING)
                    {
                        if (cancel)
                        {
                            // tell the background worker we are done
                            if(bw.IsBusy)
                                bw.CancelAsync();
                            Logger.Trace(name + ":Cancel flag seen...exiting");
                            Logger.MethodEndAbort();

                            return false;
                        }
                        Logger.Trace(" ....sleeping until worker is done");
                        System.Threading.Thread.Sleep(200);
                    }
                    // end this loop 
                    if (worker_status == FAILED)
                    {
                        Logger.Trace(name + ":Failed to get data from server...exiting");
                        Logger.MethodEndAbort();
                        return false;
                    }
                    // get pointer to instances
                    useInstances = currentInstances;
                    // activate another background threat 
                    maxInstances = useInstances.recordCount;
                    if (instances.maxInstances < maxInstances)
                        maxInstances = instances.maxInstances;

                    // The next page is requested before the current one is written, so the server
                    // fetch overlaps the worksheet writes. With pageSize 100 and currentInstance
                    // 1, a second page is requested when maxInstances is 101 or more.
                    if (currentInstance + pageSize <= maxInstances)
                    {

                        bw = new BackgroundWorker();
                        bw.DoWork += new DoWorkEventHandler(bw_doWork);
                        bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_completed);
                        bw.WorkerSupportsCancellation = true;
                        bw_page = page++;
                        bw_pageSize = pageSize;
                        worker_status = RUNNING;
                        bw.RunWorkerAsync("Get page " + bw_page + " instances");
                    }                    
                }
                else
                {
                    runLoopFinished = true;
                    useInstances = instances;
                }

                // currentInstance counts instances across all pages. For example, with
                // maxInstances 250 and page size 100, pages 2 and 3 are requested during passes
                // one and two. No further page is requested once 201 + 100 exceeds 250. The third
                // page stops once currentInstance reaches 251.
                foreach (Data.Instance metricInstance in useInstances.instances)
                {
                    if (currentInstance > maxInstances)
                    {
                        // ended
                        Logger.Trace(name + ":Max number of records inserted...exiting");
                        runLoopFinished = true;
                        break;
                    }
                    currentInstance++;

                    if (cancel)
                    {
                        Logger.Trace(name + ":Cancel flag seen...exiting");
                        Logger.MethodEndAbort();
                        return false;
                    }

                
                    bool foundInTable = false;
                    ListRow row = null;

                    // On update or refresh, the old rows not yet matched are scanned in order. An
                    // instance matches a row on its id in the row's first cell and, when all
                    // versions are shown, also on its version in the next cell, compared as text.
                    for (int k = 1; k <= previousListRows && !foundInTable && (update || refresh); k++)
                    {
                        if (records[k])  // already found
                            continue;
                        row = table.ListRows[k];
                        int listRow = row.Range.Row;
                        int listColumn = row.Range.Column;

                        if (instances.allVersions)
                        {
                            if (Util.Util.GetStringValue(sheet.Cells[listRow, listColumn]).Equals(metricInstance.instanceid)
                                && Util.Util.GetStringValue(sheet.Cells[listRow, listColumn + 1]).Equals("" + metricInstance.version))
                            {
                                records[k] = true;
                                foundInTable = true;
                            }
                        }
                        else
                        {
                            if (Util.Util.GetStringValue(sheet.Cells[listRow, listColumn]).Equals(metricInstance.instanceid))
                            {
                                records[k] = true;
                                foundInTable = true;
                            }
                        }
                    }
                    if (Logger.isTrace())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(name);
                        sb.Append(": Instancesid:");
                        sb.Append(metricInstance.instanceid);
                        Logger.Trace(sb.ToString());
                    }
                    // sheetRow advances for every instance in every mode, but its value only
                    // matters on insert.
                    int listRowInsert = sheetRow++;
                    int listColumnInsert = sheetColumnOffset;

                    if (!foundInTable)
                    {

                        long endTicks = 0;
                        if (update || refresh)
                        {
                            startTicks = DateTime.Now.Ticks;
                            // With the position omitted, AddEx appends a row at the bottom of the
                            // table. The instance's cells are written at wherever that row landed.
                            row = table.ListRows.AddEx(missing, true);
                            endTicks = DateTime.Now.Ticks - startTicks;

                            listRowInsert = row.Range.Row;
                            listColumnInsert = row.Range.Column;
                        }

                        // The id goes in the table's first, hidden, column, which is where the
                        // matching above looks for it.
                        Excel.Range instanceid = sheet.Cells[listRowInsert, listColumnInsert] as Excel.Range;
                        instanceid.Value2 = metricInstance.instanceid;

                        if (instances.allVersions)
                        {
                            Excel.Range version = sheet.Cells[listRowInsert, listColumnInsert + 1] as Excel.Range;
                            if (localized)
                                version.NumberFormat = "##############"; // since setting localized to "#" does no harm
                            version.Value2 = metricInstance.version;
                        }

                    }
                    else
                    {
                        // we found it ...set it to the default
                        listRowInsert = row.Range.Row;
                        listColumnInsert = row.Range.Column;
                        if (Logger.isTrace())
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append(name);
                            sb.Append(": Found");
                            Logger.Trace(sb.ToString());
                        }
                    }

                    foreach (Data.DisplayName metric in instances.userMetricNames)
                    {
                        // User columns keep their content. Metrics with no table column or no data
                        // index are left out rather than written to a wrong cell.
                        if (metric.type.Equals(Constants.USER_COLUMN) || metric.columnIndex < 1 || metric.dataIndex < 0)
                        {
                            continue;   // no formatting for user added columns or columns that couldn't be found dataIndex < 0
                        }
                        // columnIndex is one-based within the table. A table starting in column B
                        // (2) with columnIndex 3 writes to sheet column 2 + 3 - 1 = 4, which is D.
                        int valueColumn = listColumnInsert + metric.columnIndex - 1;
                        try
                        {
                            // Values are ordered like metricNames, which is what dataIndex was
                            // resolved against.
                            string value = metricInstance.values.ElementAt(metric.dataIndex);
                            Excel.Range valueCell = (Excel.Range)sheet.Cells[listRowInsert, valueColumn];
                            // only change formatters for new data
                            if (localized)
                            {
                                // only set once per value I think the other way is nice, setting it from the widget
                                if (!foundInTable && !firstTime)
                                    formatSame(metric, valueCell);
                                else
                                    if (metric.format)
                                        formatRange(metric, valueCell);
                            }
                            // do any datatype conversions
                            transformValue(metric, value, valueCell);
                        }
                        catch (Exception e)
                        {
                            Logger.Error(name + ":Problem setting the metric value, skipping this value cell due to:" + e.Message);
                            Logger.Error(" baseException:" + e.GetBaseException());
                            Logger.Error(e.StackTrace);
                        }
                    }
                    // Progress is reported for each of the first 99 instances, then for every
                    // 100th. IEEERemainder is 0 only for multiples of 100.
                    if(next < 100 || ((int)System.Math.IEEERemainder(next, 100) == 0))
                    {
                        if(worker != null)
                            worker.ReportProgress(next, statusDisplay);
                        try
                        {
                            if (refresh)
                            {
                                // The message gets the table title, the instance number and the
                                // effective maximum.
                                sheet.Application.StatusBar = String.Format(Properties.Resources.Instances_refresh_progress, instances.userTitle, next, maxInstances);

                            }
                            else
                            {
                                sheet.Application.StatusBar = String.Format(Properties.Resources.Instances_Progress, instances.userTitle, next, maxInstances);

                            }
                        }
                        catch
                        {
                            if (Logger.isTrace())
                                Logger.Trace("Problem posting the status message -- skipping");
                        }
                    }
                    next++;
                    firstTime = false;
                    // A full collection with finalizers runs about every 500 instances, first at
                    // the 502nd. This lets the many short-lived Range wrappers created per cell be
                    // released during long writes.
                    if (garbageCount++ > 500)
                    {
                        GC.Collect(GC.MaxGeneration);
                        GC.WaitForPendingFinalizers();
                        garbageCount = 0;
                    }                    
                }
                // Ends the run once the limit has been passed even if the page ran out exactly at
                // the limit.
                if (currentInstance > maxInstances)
                {
                    runLoopFinished = true;
                }
 
            }
            // delete any rows that have not been updated
            if (table.ListRows.Count != 0)
            {
                // Old rows that no instance matched are removed. The walk goes from the bottom so
                // that each deletion leaves the indexes still to visit unchanged.
                for (int i = previousListRows; i > 0; i--)
                {

                    ListRow row = table.ListRows[i];
                    if (!records[i])
                    {
                        Logger.Trace(name + ":row deleted:" + row.Index + " sheet row" + row.Range.Row);
                        row.Delete();
                    }
                }
            }
            Logger.MethodEnd();
            return true;
        }

        /// <summary>
        /// Writes the column headings at rowStart on this.sheet. The hidden instance id column
        /// comes first, then a hidden version column 16 wide when all versions are shown, then one
        /// heading per metric with its first data cell formatted. The two rows become a named,
        /// styled table, and panes are frozen. The column order here is what colOffset and the row
        /// matching in the update rely on.
        /// </summary>
        public void insertColumnHeadings(Data.Instances instances
            , int rowStart, int columnStart)
        {
            int rowDisplay = rowStart;
            int columnDisplay = columnStart;
            Excel.Range heading_InstanceId = sheet.Cells[rowDisplay, columnDisplay++] as Excel.Range;
            // The heading text is the same resource that getExistingInstanceSheets uses to
            // recognise this column.
            heading_InstanceId.Value2 = Properties.Resources.Alerts_instanceid;
            heading_InstanceId.EntireColumn.Hidden = true;
           
            if (instances.allVersions)
            {
                Excel.Range heading_Version = sheet.Cells[rowDisplay, columnDisplay++] as Excel.Range;
                heading_Version.Value2 = Properties.Resources.KPI_col_version;
                heading_Version.EntireColumn.ColumnWidth = 16;
                heading_Version.EntireColumn.Hidden = true;
            }
            foreach (Data.DisplayName metric in instances.userMetricNames)
            {

                // Headings use the display name, which is the key every later column lookup
                // matches on.
                sheet.Cells[rowDisplay, columnDisplay] = metric.displayName;
                Excel.Range widget = sheet.Cells[rowDisplay + 1, columnDisplay++] as Excel.Range;
                // formatters for metric columns is the value
                int columnWidth = formatRange(metric, widget);
                // adjust the widths
                if (columnWidth > 0)
                    widget.ColumnWidth = columnWidth;
            }

            sheet.Cells[rowDisplay + 1, columnStart] = 0; // force a message
            // format the table
            Excel.Range range = sheet.Cells[rowStart, columnStart] as Excel.Range;
            // The table spans the heading row and one data row. With columnStart 2, all versions
            // and three metrics, columnDisplay ends at 7, so the range is 2 by 5.
            range = range.get_Resize(2, columnDisplay - columnStart);
            // create a list object (table) for pane freezing 
            // name the table
            String tableName = instances.userTitle;
            // A missing title falls back to a name made unique by the current tick count.
            if (tableName == null)
                tableName = "MONITOR" + DateTime.Now.Ticks;

            // xlYes makes the first row of the range the table's header row.
            Excel.ListObject list = sheet.ListObjects.Add(
                Excel.XlListObjectSourceType.xlSrcRange,
                range,
                Missing.Value,
                Excel.XlYesNoGuess.xlYes,
                Missing.Value);

            list.Name = tableName;
            // apply a style to the table
            try
            {
                // When TableStyleMedium2 is not available, the table is left unstyled and only the
                // error is logged.
                sheet.ListObjects[tableName].TableStyle = "TableStyleMedium2";
            }
            catch (Exception e)
            {
                Logger.Error("Problem styling the table message:" + e.Message);
                Logger.Error(" Table style TableStyleMedium2 not found, not styling this table");
            }
            // make the header row static
            Excel.Range freezeCell = sheet.Cells[7, 1] as Excel.Range; // 8 is the first row of data
            Excel.Range entireRow = freezeCell.EntireRow;
            entireRow.Activate();
            foreach (Excel.Window item in workbook.Windows)
            {
                if (item.RangeSelection.Row == entireRow.Row)
                {
                    item.FreezePanes = true;
                }
            }
        }

        /// <summary>
        /// Utility method to format the target cell using the same formatter as the 1st value
        /// cell to prevent the same work from happening over and over.
        /// </summary>
        /// <param name="metric"></param>
        /// <param name="target"></param>
        public void formatSame(Data.DisplayName metric, Excel.Range target)
        {
            // The cache is keyed by dataName and lives as long as this object, so across calls and
            // sheets. The first miss reads the format of the cell directly above the target, and
            // every later target uses that string without reading the sheet.
            string formater = (string)formatters[metric.dataName];
            if (formater == null)
            {
                // On update, the rows appended at the bottom of the table pick up the format of
                // the row above them.
                Excel.Range range = sheet.Cells[target.Row - 1, target.Column] as Excel.Range;
                formater = (string)range.NumberFormat;
                formatters.Add(metric.dataName, formater);
            }
            target.NumberFormat = formater;
        }

        /// <summary>
        /// Format a Excel Range using the metric to determine the value 
        /// </summary>
        /// <param name="metric">metric to set the value for</param>
        /// <param name="range">range to be formatted</param>
        /// <returns>the width of the cell</returns>
        public int formatRange(Data.DisplayName metric, Excel.Range range)
        {
            // use a text format to start with
            string formater = "@";
            // A value of -1 means the width is left alone; callers change the column width only
            // when the result is positive.
            int columnWidth = -1;


            if (metric.type.Equals("STRING"))
            {
                formater = serverConfig.StringFormat;
            }
            else if (metric.type.Equals("BOOLEAN"))
            {
                formater = serverConfig.BooleanFormat;
            }
            else if (metric.type.Equals("DECIMAL"))
            {
                formater = serverConfig.DecimalFormat;
            }
            else if (metric.type.Equals("INTEGER") || metric.type.Equals("COUNTER"))
            {
                formater = serverConfig.IntegerFormat;
            }
            else if (metric.type.Equals("DATE"))
            {
                formater = serverConfig.DateFormat;
                // The width follows the format's length plus two. A 10-character date format such
                // as yyyy-mm-dd gives 12.
                columnWidth = formater.Length + 2;
            }
            else if (metric.type.Equals("TIME"))
            {
                formater = serverConfig.TimeFormat;
                columnWidth = formater.Length + 2;
            }
            else if (metric.type.Equals("DATETIME"))
            {
                formater = serverConfig.DateTimeFormat;
                // Date-time and duration columns get exactly the format's length.
                columnWidth = formater.Length;
            }
            else if (metric.type.Equals("STOPWATCH-A") || metric.type.Equals("STOPWATCH-NA") || metric.type.Equals("DURATION"))
            {
                formater = serverConfig.DurationFormat;
                columnWidth = formater.Length;
            }
            else
            {
                // Unknown types keep the "@" text format, which is still applied below.
                Logger.Trace(" Metric:" + metric.dataName + " type:" + metric.type + " ....type not found");
            }
            try
            {
                // When a format is configured empty, the cell keeps whatever format it already
                // has.
                if (formater == null || formater.Trim().Length == 0)
                {
                    Logger.Trace(" Formatter is empty, not formatting this cell");
                }
                else
                {
                    // so some sort of format has been found
                    range.NumberFormat = formater;
                }
            }
            // tempoary error handling, for any formatting errors that have slipped through
            catch (Exception e)
            {
                Logger.Error("Unable to apply the formatter:" + formater + " to metric.type:" + metric.type);
                // Wrapped so callers see the type and format that failed. The update loop catches
                // it per cell, but insertColumnHeadings lets it propagate.
                throw new com.ibm.wbimonitor.addin.excel.Exceptions.FormattingError(metric.type, formater, e.Message, e);
            }
            return columnWidth;
        }

        /// <summary>
        /// Convert the metric value to the proper Excel.Range type
        /// </summary>
        /// <param name="metric"></param>
        /// <param name="value"></param>
        /// <param name="valueCell"></param>
        public void transformValue(Data.DisplayName metric, String value, Excel.Range valueCell)
        {
            // Every type except durations and date-times is written as the server's string
            // unchanged.
            Object cellvalue = null;

            // from the elcase/xforms which are the official types

            if (metric.type.Equals("STRING"))
            {
                cellvalue = value;
            }
            else if (metric.type.Equals("BOOLEAN"))
            {
                cellvalue = value;
            }
            else if (metric.type.Equals("DECIMAL") || metric.type.Equals("INTEGER") || metric.type.Equals("COUNTER"))
            {
                cellvalue = value;
            }
            else if (metric.type.Equals("DATE"))
            {
                cellvalue = value;
            }
            else if (metric.type.Equals("TIME"))
            {
                cellvalue = value;
            }
            else if (metric.type.Equals("DATETIME"))
            {
                if (value != null)
                {
                    // A value with a T between the date and time parts gets a space there instead.
                    cellvalue = value.Replace('T', ' ');
                }
                else
                {
                    cellvalue = "";
                }
            }
            else if (metric.type.Equals("DURATION") || metric.type.Equals("STOPWATCH-A") || metric.type.Equals("STOPWATCH-NA"))
            {

                try
                {
                    // Parsed under the thread culture, which the update methods set to en-US. For
                    // example, "90000" ms becomes 90000 / 86,400,000 ≈ 0.00104 days, which is 1.5
                    // minutes. A null or non-numeric value lands in the catch and leaves the cell
                    // empty.
                    double duration = double.Parse(value);
                    // store as a fraction of days
                    duration = duration / (MILLISINDAY);
                    cellvalue = duration.ToString();
                }
                catch {
                    Logger.Error(" Duration value is not a numberic value");
                    cellvalue = ""; 
                }
            }
            else
            {
                if (metric.type.Equals(Constants.USER_COLUMN))
                {
                    // Returns without touching the cell, so a user column keeps its content.
                    return; // no type information for user defined columns
                }
                Logger.Trace(" Metric:" + metric.dataName + " type:" + metric.type + " ....type not found");
                // default to a string value
                cellvalue = value;
            }

            valueCell.Value2 = cellvalue;
        }

        /// <summary>
        /// Runs on the worker thread. It requests page bw_page of bw_pageSize instances for
        /// this.instances and leaves the result in tempInstances. A null result counts as a
        /// failure. Failures are retried at once until retries exceeds serverConfig.Retries, so a
        /// setting of 3 allows four attempts. Then worker_status becomes FAILED and the loop ends.
        /// </summary>
        public void bw_doWork(object sender, DoWorkEventArgs e)
        {
            Logger.MethodStart();

            

            bool succeeded = false;
            int retries = 0;
            while (!succeeded)
            {
                try
                {
                    // if there is an background task put it here.

                    if (e.Argument != null)
                        Logger.Trace(" Working: " + e.Argument.ToString());

                    tempInstances = modelAccess.getInstances(instances, bw_page, bw_pageSize);

                    if (tempInstances != null) {
                        succeeded = true;
                    }
                    else {
                        throw new Exception("No data returned");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(" Problem with the background thread " + ex.Message);
                    Logger.Error(ex.StackTrace);
                    retries++;
                    if (retries > serverConfig.Retries)
                    {
                        succeeded = true;
                        worker_status = FAILED;
                    }

                }
            }
            Logger.MethodEnd();
        }

        /// <summary>
        /// Runs when bw_doWork has returned. The page is handed over before the status flips to
        /// COMPLETE, so the waiting loop never sees COMPLETE with an old page. A FAILED status is
        /// left as it is.
        /// </summary>
        public void bw_completed(object sender, RunWorkerCompletedEventArgs e)
        {
            Logger.MethodStart();

            // synchronize instances pointer
            makeCurrent();
            // activate checking if done
            if (worker_status == RUNNING)
                worker_status = COMPLETE;

            Logger.MethodEnd();
        }

        /// <summary>
        /// Publishes the worker's result as the current page under lockObject.
        /// </summary>
        public void makeCurrent() { 
            lock(lockObject){
             currentInstances = tempInstances;
            }
        }
    }
}
