/*
 * Overrides a PaletteSet's AutoRollUp for the span of a using block, restores the original value
 * on dispose and leaves the set unrolled.
 */
using System;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.Gis.Map.PointCloud.UI
{
    public class PaletteSetRollUpOverride:IDisposable
    {
        public PaletteSetRollUpOverride(PaletteSet ps)
        {
            m_ps = ps;
            m_bOldAutoRollUp = ps.AutoRollUp;
            if (m_bOldAutoRollUp)
            { 
                m_ps.AutoRollUp = false;
            }
        }

        public PaletteSetRollUpOverride(PaletteSet ps, bool bAutoRollUp)
        {
            m_ps = ps;
            m_bOldAutoRollUp = ps.AutoRollUp;
            m_ps.AutoRollUp = bAutoRollUp;
        }

        /// <summary>
        /// Because this is an explicit implementation, it runs only through using or an IDisposable
        /// cast. RolledUp is cleared even when AutoRollUp was never changed.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (m_ps.AutoRollUp != m_bOldAutoRollUp)
            {
                m_ps.AutoRollUp = m_bOldAutoRollUp;
            }
            m_ps.RolledUp = false;
        }

        private PaletteSet m_ps;
        private bool m_bOldAutoRollUp;
    }
}
