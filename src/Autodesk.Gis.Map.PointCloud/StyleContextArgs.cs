using System;
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud
{
    //! \brief Context class for style font style change.
    public class StyleContextArgs : EventArgs, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and read-only afterwards.
        /// </summary>
        private bool m_noContext;

        //! \brief Constructor.
        public StyleContextArgs([MarshalAs(UnmanagedType.U1)] bool noContext)
        {
            // Managed Members Init

            m_noContext = noContext;
        }


        //! \brief No context flag.
        public bool noContext
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_noContext;
            }
        }

        /// <summary>
        /// Holds no native resources, so there is nothing to release. Dispose exists only to follow
        /// the IDisposable pattern.
        /// </summary>
        unsafe private void DisposeUnmanaged()
        {
        }

        //! \brief Managed side destructor.
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                DisposeUnmanaged();
        }

        //! \brief Managed side destructor.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
