/*
 * Lets a managed callback decide whether Map may quit. SetBeginQuitCallBack stores the callback in
 * a static field. Only while mapImport.pAcMapPCReactor is still null does it create that native
 * reactor and register it with MapAPI; later calls just replace the callback. ShouldQuitMap asks
 * the callback and answers true when none is set.
 */
#region Using directives
#endregion
namespace Autodesk.Gis.Map.PointCloud
{
    public class MapBeginQuit
    {
        public static unsafe void SetBeginQuitCallBack(IBeginQuitCallBack callbackFun)
        {
            m_callback = callbackFun;

            // The reactor is kept in a static on mapImport, so it is created and registered only
            // once.
            if (null == mapImport.pAcMapPCReactor)
            {
                AcMapPCReactor* pAcMRx = (AcMapPCReactor*)mapImport.@new(24);
                try
                {
                    if (null == pAcMRx)
                    {
                        mapImport.pAcMapPCReactor = null;
                    }
                    else
                    {
                        mapImport.pAcMapPCReactor = mapImport.AcMapPCReactor_ctor(pAcMRx);
                    }
                }
                finally
                {
                    if (null == mapImport.pAcMapPCReactor)
                        mapImport.delete(pAcMRx);
                }
                MapAPI.RegisterReactor(mapImport.pAcMapPCReactor);
            }
        }
        public static bool ShouldQuitMap()
        {
            if (null != m_callback)
            {
                return m_callback.ShouldQuitMap();
            }
            return true;
        }
        public MapBeginQuit()
        {
        }
        static IBeginQuitCallBack m_callback = null;
    }
}
