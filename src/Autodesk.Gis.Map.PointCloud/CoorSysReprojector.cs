/*
 * Holds a pointer to a native reprojector; an explicit Dispose calls dispose(), which is defined
 * in the class's other parts, and suppresses finalization.
 */
#region Using directives

#endregion

namespace Autodesk.Gis.Map.PointCloud
{
    public partial class CoorSysReprojector : System.IDisposable
    {
        private unsafe CoorSysReprojectorImp* pImp;
        #region IDisposable Members
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
