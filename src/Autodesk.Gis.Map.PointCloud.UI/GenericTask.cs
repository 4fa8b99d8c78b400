/*
 * Defines the contract the task classes follow: Do starts the work, GetStatusMessage is polled for
 * progress text, GetResultCode reads the outcome and Cancel stops the work, while Output holds the
 * target path. Subclasses call RaiseTaskFinishedEvent to notify subscribers of TaskFinished.
 */
using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.Utilities.PointCloud;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public  abstract class GenericTask
    {
        string  m_output;
        public string Output { get { return m_output;} set { m_output = value; } }
        
        public abstract ErrCode Do();
        public abstract void Cancel();
        public abstract string GetStatusMessage();
        public abstract ErrCode GetResultCode();

        public delegate void TaskFinishedEventHandler();
        private TaskFinishedEventHandler m_TaskFinishedEvent;
        public event TaskFinishedEventHandler TaskFinished
        {
            // Synchronized makes add and remove lock on the instance, so concurrent subscriptions
            // don't lose handlers while the delegate chain is rebuilt.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_TaskFinishedEvent = (TaskFinishedEventHandler)System.Delegate.Combine(m_TaskFinishedEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_TaskFinishedEvent = (TaskFinishedEventHandler)System.Delegate.Remove(m_TaskFinishedEvent, value);
            }
        }

        protected void RaiseTaskFinishedEvent()
        { 
            if (m_TaskFinishedEvent != null)
            {
                m_TaskFinishedEvent();
            }
        }
    }
}
