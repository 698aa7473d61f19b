/*
 * Reports an error that reached the top of the program: it is logged, then shown in ExceptionBox.
 */
using CMT.Base;
using Pritatro.CommonTool.CPSCore.StartUp;

namespace CMT.Utility
{
    public static class CustomExceptionHandler
    {
        public static void ProcessErrorMsg(CCustomException e)
        {
            LogManager.GetLogger("Exception_Logger").Error("{0}", e.ToString());
            using (ExceptionBox box = new ExceptionBox(e))
            {
                box.ShowDialog();
            }
        }
    }
}
