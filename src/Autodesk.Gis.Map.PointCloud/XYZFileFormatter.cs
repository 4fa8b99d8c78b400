/*
 * Forwards progress queries to a native formatter through pImp. When that pointer is null, it
 * reports fixed values: Finished and Cancel give true, Progress gives 1.0 and Result gives 1. An
 * explicit Dispose calls dispose(), which is defined in the class's other parts.
 */
#region Using directives

#endregion


namespace Autodesk.Gis.Map.PointCloud
{
    public partial class XYZFileFormatter : System.IDisposable
    {

        private unsafe XYZFileFormatterImp* pImp;
       public unsafe bool Finished()
        {
          if (null != pImp)
            {
              return pImp->Finished();
            }
          return true;
        }
        public unsafe double Progress()
        {
         if (null != pImp)
           {
             return pImp->Progress();
           }
         return 1.0;
        }
        public unsafe bool Cancel()
        {
         if (null != pImp)
           {
             return pImp->Cancel();
           }
         return true;
        }

        public unsafe int Result()
        {
         if (null != pImp)
            {
              // The native result is converted to int for managed callers.
              return (int)pImp->Result();
            }
         return 1;
        }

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
