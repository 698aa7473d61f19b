/*
 * Sets up process-wide error reporting, then either hands the command line to a running copy and
 * quits, or records the file to open and runs each command built from the auto-start plug-in node.
 * Both handlers pass exceptions through EncapsulateException, so CustomExceptionHandler always
 * receives a CCustomException. The process exits as soon as the startup commands return or one
 * throws.
 */
using System;
using System.Windows.Forms;
using Pritatro.CommonTool.ConfigManager;
using CMT.Base;
using CMT.Utility;
using System.Threading;
using System.Collections;

namespace Pritatro.CommonTool.CPSCore.StartUp
{
    public class CommonToolCPSMain
    {
        static void ShowErrorBox(object sender, ThreadExceptionEventArgs eargs)
        {
            
            // Reached for exceptions on the Windows Forms UI thread; unlike the domain handler,
            // this one does not end the process.
            CustomExceptionHandler.ProcessErrorMsg(EncapsulateException(eargs.Exception));
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                CCustomException ce;
                if (e.ExceptionObject is Exception)
                {
                    ce = EncapsulateException(e.ExceptionObject as Exception);
                }
                else
                {
                    // ExceptionObject need not derive from Exception, so a generic error is
                    // reported in that case.
                    ce = new CCustomException("ErrorUnAssigned00000", "Application Error!");
                }
                CustomExceptionHandler.ProcessErrorMsg(ce);
            }
            catch
            {
            }
            // The runtime ends the process after an unhandled exception anyway, so it exits once
            // the report is shown or its failure is swallowed.
            Environment.Exit(0);

        }

        /// <summary>
        /// A CCustomException passes through unchanged; any other exception becomes the inner
        /// exception of a generic one, so its details are kept.
        /// </summary>
        private static CCustomException EncapsulateException(Exception e)
        {
            CCustomException ce;
            if (e is CCustomException)
            {
                ce = e as CCustomException;
            }
            else 
            {
                ce = new CCustomException("ErrorUnAssigned00000", "Application Error!", e);
            }
            return ce;
        }
        [STAThread]
        public static void Main(string[]args)
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            }
            catch
            {
                //ignore this error
            }
            Application.ThreadException += ShowErrorBox;
            // Handlers are hooked first so a failure during the instance check is also reported.
            if (SingleInstance.IsAlreadyRunning())
            {
                SingleInstance.SwitchToCurrentInstance(args);
                return;
            }


            // Only the first argument is used and its quotes are stripped, so "C:\a b.dat" becomes
            // C:\a b.dat.
            if (args.Length !=0 && !string.IsNullOrEmpty(args[0]))
            {
                WorkbenchSingleton.StartupOpenFilePath = args[0].Replace("\"", "");

            }

            ArrayList startUpItems=null;
            try
            {
                //The initial point of CPS shell.
                startUpItems = PlugInTreeSingleton.PlugInTree.GetTreeNode(PlugInPath.AutoStart).BuildChildItems(null);
                // Commands run in plug-in tree order; a failed cast or a throw stops the rest and
                // falls into the catch below.
                for (int i = 0; i < startUpItems.Count; i++)
                {
                    ((ICommand)startUpItems[i]).Run();

                }
            }
            catch (Exception e)
            {
                if (e is CCustomException)
                {
                    CustomExceptionHandler.ProcessErrorMsg(e as CCustomException);
                }
                else
                {
                    LogManager.GetLogger("Test_Logger").Error("Start CPS error {0}", e.ToString());
                }
                Environment.Exit(0);
            }
            Environment.Exit(0);
        }
    }



}
