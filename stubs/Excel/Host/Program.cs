// Stand-in for the Excel program: loads the add-in assembly given on the command line and creates
// its class from the ProgId, as Excel does, calls it in Excel's order, shows its ribbon as buttons
// and the active sheet of the Excel stand-in's workbook in a grid.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ExcelHost
{
    static class Program
    {
        const string ProgId = "com.ibm.wbimonitor.addin.excel.Connect";

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono ExcelHost.exe <path-to-add-in-dll>");
                return 2;
            }
            string path = Path.GetFullPath(args[0]);
            // The add-in's own dependencies sit next to it.
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(Path.GetDirectoryName(path), new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Type[] types;
            try { types = Assembly.LoadFrom(path).GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            Type type = types.FirstOrDefault(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == ProgId);
            if (type == null)
            {
                Console.Error.WriteLine("No class with ProgId " + ProgId + " in " + path);
                return 1;
            }
            Application.EnableVisualStyles();
            Application.Run(new HostForm(type));
            return 0;
        }
    }
}
