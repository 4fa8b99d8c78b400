using System;
using System.Runtime.InteropServices;

namespace Autodesk.Gis.Map.PointCloud
{
    //! \brief Point cloud file coordinate system assigner.
    public partial class CoorSysAssigner : IDisposable
    {
        /// \brief Pointer to the native object.
        private unsafe CoorSysAssignerImp* pImp;
   
        /// <summary>
        /// Dismantle runs only when called with true, and a call with false releases nothing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                Dismantle();
        }

        //! \brief Release resources of a managed object.
        public void Dispose()
        {

            Dispose(true);
            GC.SuppressFinalize(this);
        }

    
    }
}
