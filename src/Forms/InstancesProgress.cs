using System;
using System.Windows.Forms;
using com.ibm.wbimonitor.addin.excel.Data;
using com.ibm.wbimonitor.addin.excel;
using com.ibm.wbimonitor.addin.excel.Exceptions;
using com.ibm.wbimonitor.addin.excel.Properties;
using com.ibm.wbimonitor.addin.excel.Sheet;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;


namespace com.ibm.wbimonitor.addin.excel.Forms
{
   /// <summary>
   /// Progress form shown while instance data is inserted into a worksheet.
   /// </summary>  

   public partial class InstancesProgress : Form
   {
        public static readonly String COPYRIGHT = "Copyright IBM Corporation 2008, 2010.";

        private bool allVersions = false;
        private bool update = false;

        private Button button1;
        private ProgressBar progressBar1;
        private Label message;
        /// <summary>
        /// Starts true, and is cleared only by cancel or by an insertion error in work.
        /// </summary>
        private bool result = true;
        private BackgroundWorker backgroundWorker1;
        private BackgroundWorker backgroundWorker2;

        /// <summary>
        /// The caller must set this before ShowWithResults. It selects the refresh messages and
        /// skips writing headings.
        /// </summary>
        public bool refresh = false;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;

        private ModelAccess modelAccess;
        private Sheet.Instances sheetAccess;
        private Data.Instances outinstances;
        private String title;
        private List<DisplayName> userMetricNames;
        private List<DisplayName> deleteList;

        /// <summary>
        /// A standard constructor to create and initialize this form.
        /// </summary>        
        public InstancesProgress(ModelAccess modelAccess, Data.Instances outinstances, Sheet.Instances sheetAccess, String title, List<DisplayName> userMetricNames,
            bool allVersions, List<DisplayName> deleteList, bool update)
        {
            if (Connect.right2left) this.RightToLeft = RightToLeft.Yes;
            else this.RightToLeft = RightToLeft.No;

            this.modelAccess = modelAccess;
            this.outinstances = outinstances;
            this.sheetAccess = sheetAccess;
            this.title = title;
            this.userMetricNames = userMetricNames;


            InitializeComponent();
            
            InitializeBackgoundWorker();

            this.allVersions = allVersions;
            this.deleteList = deleteList;
            this.update = update;


            button1.Text = Resources.Button_Cancel;
            Util.setButtonWidth(button1);

            this.Text = Resources.InstancesProgress_Instances_Progress;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

            // Mirrors the bar when the add-in runs in right-to-left mode.
            progressBar1.RightToLeftLayout = Connect.right2left;

            //Setting current process priority to high
            //This is to make sure our main thread is processing
            //all the pending events before the background thread
            //resets the cancel status.
            Process p = Process.GetCurrentProcess();
            p.PriorityClass = ProcessPriorityClass.High;

        }

        //Function to initialize the background Worker thread and assign event handlers.
        private void InitializeBackgoundWorker()
        {
            backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(bw1_DoWork);
            backgroundWorker1.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(bw1_Completed);
            backgroundWorker1.ProgressChanged +=
                new ProgressChangedEventHandler(bw1_ProgressChanged);

            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;

            backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(bw2_DoWork);
            backgroundWorker2.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(bw2_Completed);
            backgroundWorker2.ProgressChanged +=
                new ProgressChangedEventHandler(bw2_ProgressChanged);

            backgroundWorker2.WorkerReportsProgress = true;
            backgroundWorker2.WorkerSupportsCancellation = true;

            //Setting the current thread to lowest priority once both workers are set up
            Thread.CurrentThread.Priority = ThreadPriority.Lowest; 
        }


      /// <summary>
      /// Display the form which starts the progress  bar to insert instances... then it gets the instances too
      /// </summary>
      /// <returns>true if successful, false if the user cancels or a problem occurred.</returns>
      public bool ShowWithResults()
      {
         Logger.Trace("Starting work to get all records");
         try
         {
            //set max and min on the progressbar
            Logger.Trace(" setting progressBar maximum to:" + int.Parse(modelAccess.serverConfig.Timeout));
            // int.Parse throws if the configured timeout is not a number. The catch below then
            // treats the run as cancelled and the method returns false.
            progressBar1.Maximum = int.Parse(modelAccess.serverConfig.Timeout);
            progressBar1.Minimum = 0;
            progressBar1.Value = 0;

            //Kicks off the background worker which calls bw1_DoWork asynchronously.
            //Once background Worker is Kicked off the main UI thread then goes on to process 
            //the ShowDialog().Since we had setup Message Handlers the status is properly updated as the 
            //background worker executes.

            backgroundWorker1.RunWorkerAsync();
            Thread.CurrentThread.Priority = ThreadPriority.Lowest;

            ShowDialog();
         } catch (Exception ex) 
         {
            Logger.Error("Problem with Instances " + ex.Message + " \n" + ex.StackTrace);
            // The cancel handler is reused here to clear the result, flag the sheet as cancelled
            // and stop both workers. Its arguments are not used, so nulls are allowed.
            button1_Click(null, null);
         }
         // The result stays true unless the user cancels or a failure clears it.
         return result;
      }

        #region Background Workers
        /// <summary>
        /// The background working function that is called to run the actual work
        /// </summary>
        /// <param name="sender">this was the object that called this work... Generally the background worker</param>
        /// <param name="e">this object is used to communicate back the DoWorkEventArgs object which tell's us the outcome of the call.</param>
        private void bw1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            //Running the background worker with priority on the higher side so it does faster processing.
            System.Threading.Thread.CurrentThread.Priority = ThreadPriority.Highest;
            e.Result = this.work(worker, e);
        }

        /// <summary>
        /// This method is called after the background thread is completed... shows the error or the cancel message, or closes the form when done.
        /// </summary>
        /// <param name="sender">This is the object that invoked the event completed call.</param>
        /// <param name="e">Shows the arguments of the completed object.</param>
        private void bw1_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            Logger.MethodStart();
            // On error, cancel or a failure that work reported (result false) the form stays open,
            // so the user sees the message. Only a clean finish closes it automatically.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else if (e.Cancelled)
            {
                message.Text = Resources.MSG_Canceled;
            }
            else if (result)
            {
                message.Text = Resources.Instances_insertComplete;
                Close();
            }
            Logger.MethodEnd();
        }

        /// <summary>
        /// This method is called as a result of the background worker reporting progress on it's
        /// execution. 
        /// </summary>
        /// <param name="sender">This is the object that invoked the report progress.. shall we say 
        /// the worker running this back task.</param>
        /// <param name="e">This is the status... we pass the arguments here. The progressbar maximum
        /// is set according to the state.</param>
        private void bw1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Logger.MethodStart();
            Logger.Trace(" Progress Changed:" + e.ProgressPercentage);
            // Values outside the current range pin the bar at full instead of being written,
            // because assigning an out-of-range value to ProgressBar.Value throws.
            if (e.ProgressPercentage <= progressBar1.Maximum && e.ProgressPercentage >= progressBar1.Minimum)
            {
                progressBar1.Value = e.ProgressPercentage;
            }
            else
            {
                progressBar1.Value = progressBar1.Maximum;
            }

            // Every report from the first worker must carry a Status as its user state. The cast
            // fails otherwise.
            Status s = (Status)e.UserState;
            if (s.Message != null)
            {
                message.Text = s.Message;
                Logger.Trace(s.ToString());
            }
            else
            {
                Logger.Trace(" Status message was null");
            }

            // States 0, 1, 4, 7 and 8 only update the message above.
            switch (s.State)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    // State 2 starts the second worker, which keeps the bar moving while nothing
                    // else reports. The server timeout is passed in as the point where its counter
                    // wraps.
                    backgroundWorker2.RunWorkerAsync(int.Parse(modelAccess.serverConfig.Timeout));
                    break;
                // States 5 and 6 both stop the second worker. From here on, only the first worker
                // moves the bar, so the two never write to it at the same time.
                case 5:
                    backgroundWorker2.CancelAsync();
                    break;
                case 6:
                    backgroundWorker2.CancelAsync();
                    break;
                // State 3 changes the range from the timeout to the number of rows, so later row
                // reports land inside the new range.
                case 3:
                    Logger.Trace(" setting progressBar maximum to:" + s.Maximum);
                    progressBar1.Maximum = s.Maximum;
                    progressBar1.Minimum = 0;
                    progressBar1.Value = 0;
                    break;
                case 4:
                    break;
                case 8:
                    break;
                case 7:
                    break;

            }
            Logger.MethodEnd();
        }

        /// <summary>
        /// This function keeps the progress bar moving until it is cancelled.
        /// </summary>
        /// <param name="sender">This is the object that is calling this call.  Generally it's the worker.</param>
        /// <param name="e">This is the event that tells us about how things went.</param>
        private void bw2_DoWork(object sender, DoWorkEventArgs e)
        {
            Logger.MethodStart();
            BackgroundWorker bw = sender as BackgroundWorker;
            //Making this process thread have low priority.
            System.Threading.Thread.CurrentThread.Priority = ThreadPriority.Lowest;

            int timeOut = (int)e.Argument;

            try
            {
                bool keepRunning = true;
                int loop = 0;  
                while (keepRunning)
                {
                    Logger.Trace(" -- top of loop " + loop);

                    // Cancellation is checked once per pass, so stopping can take up to about one
                    // second of sleep.
                    if (bw.CancellationPending)
                    {
                        Logger.Trace("Progess background cancel status noted...will exit");
                        return;
                    }

                    // About one step per second, so the time to wrap roughly matches the timeout
                    // value.
                    bw.ReportProgress(loop++);
                    System.Threading.Thread.Sleep(1000);
                    // The counter wraps back to zero once it passes the timeout. This keeps it
                    // within the range set from the same timeout in ShowWithResults. With a
                    // timeout of 30 it reports 0 through 30, then starts again at 0.
                    if (loop > timeOut) loop = 0;

                }
            }
            catch (ThreadInterruptedException tie)
            {
                Logger.Trace("Progress background worker was interrupted " + tie.Message);
            }
            catch (Exception e1)
            {
                Logger.Error("progress update has had a problem " + e1.Message + " \n" + e1.StackTrace);
            }

            // This is not reached when the loop exits on a cancel request, so a cancelled run
            // leaves no result.
            e.Result = "done";
            Logger.MethodEnd();
        }

        /// <summary>
        /// This method is called when the background program completes
        /// </summary>
        /// <param name="sender">This is the object that is with the process.</param>
        /// <param name="e">This is the event that tells us if there was an error or if it was cancelled or if all went okay.</param>
        private void bw2_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            Logger.MethodStart();
            if (e.Error != null)
            {
                Logger.Trace("Progress worker had an error: " + e.Error.Message); 
            }
            else if (e.Cancelled)
            {
                Logger.Trace("Progress worker was cancelled");
            }
            else
            {
                Logger.Trace("Progress worker completed");
            }
            Logger.MethodEnd();

        }

        /// <summary>
        /// This method is called when the grogress changes... pretty standard.
        /// </summary>
        /// <param name="sender">This is the object that is calling we should probably bypass this</param>
        /// <param name="e">This is the event that we captured here.  Meaning the progress changed.. increment the value in the bar.</param>
        private void bw2_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Logger.Trace("-- ProgressBar update:" + e.ProgressPercentage);
            // A report queued before state 3 shrank the range to the row count is dropped, as
            // assigning an out-of-range value to ProgressBar.Value throws.
            if (e.ProgressPercentage <= progressBar1.Maximum)
                progressBar1.Value = e.ProgressPercentage;
        }
        #endregion Background Workers

        /// <summary>
        /// Button1 the cancel button was pressed.
        /// </summary>
        /// <param name="sender">This is the object calling us..cancel button.</param>
        /// <param name="e">This is the action arguments... click on that thar cancel button.</param>
        private void button1_Click(object sender, EventArgs e)
        {
            result = false;
            // The sheet code reads this flag to stop writing rows. work also checks it to tell a
            // cancel from a failure.
            sheetAccess.Cancel = true;
            //Killing the background worker thread if it is still working.
            if (backgroundWorker1.IsBusy)
            {
                backgroundWorker1.CancelAsync();
            }
            if (backgroundWorker2.IsBusy)
            {
                backgroundWorker2.CancelAsync();
            }
            // Closing right away ends ShowDialog. The workers finish on their own after seeing the
            // cancel request.
            this.Close();
        }


      /// <summary>
      /// grab the instances to fill the cells and track our progress.  Update the form for the user...we are moving...
      /// </summary>
      /// <param name="worker">the worker used to report progress and to check for cancellation</param>
      /// <param name="e">not used</param>
      /// <returns>the last status reached</returns>
      public object work(BackgroundWorker worker, DoWorkEventArgs e)
      {
         Logger.MethodStart();
         Status status = new Status();
         try
         {
            //update the status
            status.State = 2;
            status.Message = Resources.Instances_getting_instances;
            // Each state is checked for cancellation before it is reported. A cancelled run
            // returns the last status without sending it to the form.
            if (worker.CancellationPending == true)
            {
                Logger.MethodEndAbort();
                return status;
            }
            worker.ReportProgress(0, status);

            Data.Instances outins = this.outinstances;
            // A null instance set means the server call failed. State 5 stops the filler worker
            // and shows the server error, and nothing is written to the sheet.
            if (outins == null)
            {
               Logger.Trace("Instances was null...server had a problem");
               this.result = false;
               status = new Status();
               status.State = 5;
                status.Message = Resources.ServerError;
                if (worker.CancellationPending == true)
                {
                    Logger.MethodEndAbort();
                    return status;
                }
                worker.ReportProgress(0, status);

                return status;
            }

            status = new Status();
            status.State = 6;
            if (!refresh) status.Message = Resources.Instances_inserting_worksheet;
            else status.Message = Resources.InstancesProgress_Instances_Progress;
            if (worker.CancellationPending == true)
            {
                Logger.MethodEndAbort();
                return status;
            }
            worker.ReportProgress(0, status);

            outins.dataFilters = outinstances.dataFilters;
            outins.metricTimeFilter = outinstances.metricTimeFilter;
            outins.mcname = outinstances.mcname;
            outins.modelname = outinstances.modelname;
            outins.localized = outinstances.localized;
            outins.maxInstances = outinstances.maxInstances;
            outins.userTitle = title;
            outins.userMetricNames = userMetricNames;
            // Columns to delete are passed on only for an update. Other modes leave this field as
            // it was.
            if (update) outins.userDeleteMetricNames = deleteList;
            Logger.Trace("Ready to start insert into worksheet of recordCount:" + outins.recordCount);

            bool problem = false;
            try
            {
                // Headings are written only for a new insert. An update or a refresh keeps the
                // headings already on the sheet.
                if (!update && !refresh)
                {
                    sheetAccess.insertHeadingsToSheet(outins, 1, 2);
                    sheetAccess.insertColumnHeadings(outins, 6, 2);
                }

                status = new Status();
                status.State = 3;
                // The bar's range is capped at the smaller of the record count and the instance
                // limit. For example, 500 records with a limit of 200 gives a maximum of 200.
                int maximum = outins.recordCount;
                if (outins.maxInstances < maximum) maximum = outins.maxInstances;
                status.Maximum = maximum;
                if (!refresh)status.Message = Resources.Instances_inserting_worksheet;
                else status.Message = Resources.InstancesProgress_Instances_Progress;
                worker.ReportProgress(0, status);
                // The worker is passed on so the sheet code can report row progress and see a
                // cancel request.
                bool workOK = sheetAccess.updateInstancesToSheet(modelAccess, outins, refresh, update, worker);
                // A false result counts as a failure only when the user did not cancel. A
                // cancelled insert also returns false, and that case must not raise an error.
                if (!sheetAccess.Cancel && !workOK)
                {
                    throw new Exception(
                        String.Format(Resources.ModelAccess_getDataServerError, "", ""));
                }

                status = new Status();
                status.State = 7;
                if (!refresh)status.Message = Resources.Instances_inserting_worksheet;
                else status.Message = Resources.InstancesProgress_Instances_Progress;
                if (worker.CancellationPending == true)
                {
                    Logger.MethodEndAbort();
                    return status;
                }
                worker.ReportProgress(0, status);
            }
            catch (FormattingError fe)
            {
                problem = true;
                this.result = false;
                Logger.Error(" Problem inserting instances formatting error:" +
                     fe.Message);
                Util.messageShow(
                    String.Format(Resources.Instances_errorFormatter, fe.Formatter, fe.MetricType),
                    Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch (Exception xe)
            {
                problem = true;
                this.result = false;
                Logger.Error(" Problem inserting instances error:" +
                     xe.Message + "\n" + xe.StackTrace);
                Util.messageShow(
                    String.Format(Resources.Instances_errorInsertInstances, xe.Message).Replace("\\n", "\n"),
                    Resources.MessageBox_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // A failure during insertion is reported to the form as state 8 after the message box
            // closes. The run then ends normally, not through the outer catch.
            if (problem)
            {
                status = new Status();
                status.State = 8;
                status.Message = Resources.Instances_problemWorksheet;
                if (worker.CancellationPending == true)
                {
                    Logger.MethodEndAbort();
                    return status;
                }
                worker.ReportProgress(0, status);
            }

         }
         catch (Exception e1)
         {
            Logger.Error("Server access has had a problem: " + e1.Message + " \n" + e1.StackTrace);
            this.result = false;
            status = new Status();
            status.State = 5;
            status.Message = Resources.ServerError;
            if (worker.CancellationPending == true)
            {
                Logger.MethodEndAbort();
                return status;
            }
            worker.ReportProgress(0, status);

        }

        Logger.MethodEnd();
        return status;
      }

      /// <summary>
      /// Loading...
      /// </summary>
      /// <param name="sender">not used</param>
      /// <param name="e">not used</param>
      private void InstancesProgress_Load(object sender, EventArgs e)
      {
          Logger.Trace("Loading...");
      }

      /// <summary>
      /// Adds a class style to the create parameters of the form.
      /// </summary>
      /// <value>Gets a set of attributes for this class.  The only attribute changed is the class style,
      /// which gets the value 512 (no close item on the window menu) added.</value>
      protected override CreateParams CreateParams
      {
          get
          {
              CreateParams p = base.CreateParams;
              p.ClassStyle = p.ClassStyle | 512;
              return p;            
          }
      }

   }
}
