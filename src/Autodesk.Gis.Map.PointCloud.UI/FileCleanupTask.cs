/*
 * Deletes the Source file as a task step that completes at once. Do and Cancel both remove the
 * file if it exists, and the result is always Success. Each status request raises TaskFinished and
 * reports a fixed progress of 100.
 */
using System.IO;
using System.Windows;
using Autodesk.AutoCAD.Utilities.PointCloud;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class FileCleanupTask:GenericTask
    {
        public string Source
        {
            get;
            set;
        }

        public FileCleanupTask(string source)
        {
            Source = source;
        }


        public override ErrCode Do()
        {
            // A missing file is not an error, but exceptions thrown by File.Delete are not caught
            // here.
            if (File.Exists(Source))
            {
                File.Delete(Source);
            }
            return ErrCode.Success;
        }

        public override void Cancel()
        {
            if (File.Exists(Source))
            {
                File.Delete(Source);
            }
        }

        public override ErrCode GetResultCode()
        {
            return ErrCode.Success;
        }

        public override string GetStatusMessage()
        {
            RaiseTaskFinishedEvent();
            return string.Format(Properties.Resources.CSReprojectorStatus, "100");
        }
    }
}
