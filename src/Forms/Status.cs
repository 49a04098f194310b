using System;

namespace com.ibm.wbimonitor.addin.excel.Forms
{
    /// <summary>
    /// A progress report from the instances work to InstancesProgress: the step reached (State),
    /// the text to show, and for state 3 the number of rows to come (Maximum).
    /// </summary>
    public class Status
    {
        public int State;
        public String Message;
        public int Maximum;

        public override string ToString()
        {
            return "Status state:" + State + " message:" + Message + " maximum:" + Maximum;
        }
    }
}
