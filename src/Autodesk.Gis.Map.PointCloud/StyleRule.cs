/*
 * Wraps a native point-cloud style rule that this wrapper either owns or borrows. The pointer
 * constructor borrows: it stores the pointer and sets m_ref, so dispose() leaves the rule alone.
 * The copy and default constructors allocate with mapImport.@new and build a native rule, which
 * they own and free on Dispose. The visible, minValue and maxValue properties read and write the
 * native fields in place through the pointers their getters return.
 */
#region Using directives

using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.Windows;
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
#endregion

namespace Autodesk.Gis.Map.PointCloud
{
    public partial class StyleRule : System.IDisposable
    {
        /// <summary>
        /// The caller keeps ownership, and the native rule has to stay alive for as long as this
        /// wrapper is used.
        /// </summary>
        public unsafe StyleRule(PointCloudStyleRule* pRule)
        {
            m_imp = pRule;
            m_ref = true;
        }
         public unsafe StyleRule(StyleRule other)
         {
             // A throwing or failed native constructor leaves m_imp null, and the finally block
             // then frees the raw block.
             PointCloudStyleRule* pPCM_SR = (PointCloudStyleRule*)mapImport.@new(32);
             try
             {
                 if (null == pPCM_SR)
                 {
                     m_imp = null;
                 }
                 else
                 {
                     m_imp = PointCloudStyleRule.PointCloudStyleRule_Ctor(pPCM_SR, other.m_imp);
                 }
             }
             finally
             {
                 if (null == m_imp)
                     PointCloudStyleRule.delete(pPCM_SR);
             }
             // The copy is always owned, even when it was made from a borrowed rule.
             m_ref = false;
         }
        public unsafe StyleRule()
        {
            PointCloudStyleRule* pPCM_SR = (PointCloudStyleRule*)mapImport.@new(32);
            try
            {
                if (null == pPCM_SR)
                {
                    m_imp = null;
                }
                else
                {
                    m_imp = PointCloudStyleRule.PointCloudStyleRule_Ctor(pPCM_SR);
                }
            }
            finally
            {
                if (null == m_imp)
                    PointCloudStyleRule.delete(pPCM_SR);
            }
            m_ref = false;
        }
        private void dispose()
        {
            unsafe
            {
                // Borrowed rules are never freed here; their owner releases them.
                if (!m_ref)
                {
                    if (null != m_imp)
                    {
                        PointCloudStyleRule.PointCloudStyleRule_Dtor(m_imp);
                        PointCloudStyleRule.delete(m_imp);
                        m_imp = null;
                    }
                }
            }
        }

        public unsafe StyleRule op_Assign(StyleRule other)
        {
            PointCloudStyleRule.op_Assign(m_imp, other.m_imp);
            return this;
        }

        public unsafe bool visible 
        {
            get
            {
                // The field is read as a byte, so any nonzero value counts as true. The setter
                // writes a bool through the same pointer.
                return (*(byte*)PointCloudStyleRule.get_visible(m_imp) != 0);
            }
            set
            {
                *PointCloudStyleRule.get_visible(m_imp) = value;
            }
        }
        /// <summary>
        /// Setters write through the returned pointer, so on a borrowed rule the change lands
        /// directly in the owner's object.
        /// </summary>
        public unsafe double minValue 
        { 
            get
            {
                return *PointCloudStyleRule.get_minValue(m_imp);
            }
            set
            {
                *PointCloudStyleRule.get_minValue(m_imp) = value;
            }
        }
        public unsafe double maxValue 
        { 
            get
            {
                return *PointCloudStyleRule.get_maxValue(m_imp);
            }
            set
            {
                *PointCloudStyleRule.get_maxValue(m_imp) = value;
            }
        }

        private unsafe PointCloudStyleRule* m_imp;
        /// <summary>
        /// True when m_imp came from the pointer constructor and is only borrowed.
        /// </summary>
        private bool m_ref;

        public unsafe PointCloudStyleRule* Imp()
        {
            return m_imp;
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
