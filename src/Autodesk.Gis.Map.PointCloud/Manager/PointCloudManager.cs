/*
 * Wraps three native parameter objects in disposable managed classes: grid creation settings, a
 * point-cloud datum and a grid-surface datum. Each wrapper allocates a native block with
 * mapImport.@new, builds it with the native constructor and owns it until dispose() runs the
 * native destructor and frees it. Properties and methods pass the pointer straight to native
 * getters and setters, converting enums by numeric value. GridSurface_Datum hands out its grid
 * settings as a new GridCreateParams and takes one back through Imp(). PCMDataStore holds no
 * native state.
 */
#region Using directives
#endregion

namespace Autodesk.Gis.Map.PointCloud.Manager
{
    public class GridCreateParams : System.IDisposable
    {
        /// <summary>
        /// Native object owned by this wrapper; it is null after disposal or when allocation
        /// failed, and members pass it to native functions without checking it.
        /// </summary>
        private unsafe PCM_GridCreateParams* m_pImp;

        /// <summary>
        /// Builds a new native object from an existing native one that the caller keeps owning,
        /// because the pointer is not stored. GridSurface_Datum.GridParams uses this constructor to
        /// hand out its settings.
        /// </summary>
        public unsafe GridCreateParams(PCM_GridCreateParams* other)
        {
            PCM_GridCreateParams* pPCM_GCP = (PCM_GridCreateParams*)mapImport.@new(40);
            // If the native constructor throws, m_pImp is still null, so the finally block frees
            // the raw allocation before the exception leaves. A null allocation likewise leaves
            // m_pImp null.
            try
            {
                if (null == pPCM_GCP)
                {
                    m_pImp = null;
                }
                else
                {
                    m_pImp = PCM_GridCreateParams.PCM_GridCreateParams_Ctor(pPCM_GCP, other);
                }
            }
            finally
            {
                if (null == m_pImp)
                    PCM_GridCreateParams.delete(pPCM_GCP);
            }
        }
        /// <summary>
        /// Copies another managed wrapper's settings into a newly allocated native object. Its
        /// field is read directly, so a null other throws before anything is built.
        /// </summary>
        public unsafe GridCreateParams(GridCreateParams other)
        {
            PCM_GridCreateParams* pPCM_GCP = (PCM_GridCreateParams*)mapImport.@new(40);
            try
            {
                if (null == pPCM_GCP)
                {
                    m_pImp = null;
                }
                else
                {
                    m_pImp = PCM_GridCreateParams.PCM_GridCreateParams_Ctor(pPCM_GCP, other.m_pImp);
                }
            }
            finally
            {
                if (null == m_pImp)
                    PCM_GridCreateParams.delete(pPCM_GCP);
            }
        }
        /// <summary>
        /// Initialises the native object with its parameterless constructor and uses the same
        /// free-on-failure pattern as the other constructors.
        /// </summary>
        public unsafe GridCreateParams()
        {
            PCM_GridCreateParams* pPCM_GCP = (PCM_GridCreateParams*)mapImport.@new(40);
            try
            {
                if (null == pPCM_GCP)
                {
                    m_pImp = null;
                }
                else
                {
                    m_pImp = PCM_GridCreateParams.PCM_GridCreateParams_Ctor(pPCM_GCP);
                }
            }
            finally
            {
                if (null == m_pImp)
                    PCM_GridCreateParams.delete(pPCM_GCP);
            }
        }
        /// <summary>
        /// Runs the native destructor before freeing the memory; the pointer is then cleared, so a
        /// second Dispose frees nothing.
        /// </summary>
        void dispose()
        {
            unsafe
            {
                if (null != m_pImp)
                {
                    PCM_GridCreateParams.PCM_GridCreateParams_Dtor(m_pImp);
                    PCM_GridCreateParams.delete(m_pImp);
                    m_pImp = null;
                }
            }
        }

        /// <summary>
        /// Runs the native assignment from other's object into this one. Each wrapper keeps its own
        /// pointer, so only the contents are copied. Returns this so calls can be chained.
        /// </summary>
        public unsafe GridCreateParams op_Assign(GridCreateParams other)
        {
            PCM_GridCreateParams.op_Assign(m_pImp, other.m_pImp);
            return this;
        }

        /// <summary>
        /// Enum casts map by underlying value, so the managed FileType members must keep the same
        /// numbers as the native enum. Units and Interpolation rely on the same rule.
        /// </summary>
        public unsafe FileType Type
        {
            get
            {
                return (FileType)PCM_GridCreateParams.get_Type(m_pImp);
            }
            set
            {
                PCM_GridCreateParams.set_Type(m_pImp, (PCM_GridCreateParams.FileType)value);
            }
        }
        /// <summary>
        /// Exposed read-only here. The native getter returns a pointer, which is dereferenced to
        /// copy the value out.
        /// </summary>
        public unsafe double CellSize
        {
            get
            {
                return *PCM_GridCreateParams.get_CellSize(m_pImp);
            }
        }
        public unsafe CellUnits Units
        {
            get
            {
                return (CellUnits)PCM_GridCreateParams.get_Units(m_pImp);
            }
            set
            {
                PCM_GridCreateParams.set_Units(m_pImp, (PCM_GridCreateParams.CellUnits)value);
            }
        }
        public unsafe InterpolationMethod Interpolation
        {
            get
            {
                return (InterpolationMethod)PCM_GridCreateParams.get_Interpolation(m_pImp);
            }
            set
            {
                PCM_GridCreateParams.set_Interpolation(m_pImp, (PCM_GridCreateParams.InterpolationMethod)value);
            }
        }
        /// <summary>
        /// Like CellSize, this has no setter and is read by dereferencing the returned pointer.
        /// </summary>
        public unsafe double SearchRadius
        {
            get
            {
                return *PCM_GridCreateParams.get_SearchRadius(m_pImp);
            }
        }
        public unsafe bool FillGaps
        {
            get
            {
                return PCM_GridCreateParams.get_FillGaps(m_pImp);
            }
            set
            {
                PCM_GridCreateParams.set_FillGaps(m_pImp, value);
            }
        }

        /// <summary>
        /// Returns the owned pointer without handing over ownership. It is freed by this wrapper's
        /// Dispose, so callers must not keep using it afterwards.
        /// </summary>
        public unsafe PCM_GridCreateParams* Imp()
        {
            return m_pImp;
        }

        /// <summary>
        /// Only an explicit Dispose releases the native object; with disposing false, nothing is
        /// freed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Owning wrapper for a native point-cloud datum: a list of source files, a group name, an
    /// output file and an EPSG code.
    /// </summary>
    public class PointCloud_Datum : System.IDisposable
    {
        private unsafe PCM_PointCloud_Datum* m_pImp;
        /// <summary>
        /// Allocates and copy-constructs from other's native datum. As in GridCreateParams, a
        /// failed or throwing native constructor leaves m_pImp null and frees the raw block.
        /// </summary>
        public unsafe PointCloud_Datum(PointCloud_Datum other)
        {
            PCM_PointCloud_Datum* pPCM_PCD = (PCM_PointCloud_Datum*)mapImport.@new(112);
            try
            {
                if (null == pPCM_PCD)
                {
                    m_pImp = null;
                }
                else
                {
                    m_pImp = PCM_PointCloud_Datum.PCM_PointCloud_Datum_Ctor(pPCM_PCD, other.m_pImp);
                }
            }
            finally
            {
                if (null == m_pImp)
                    PCM_PointCloud_Datum.delete(pPCM_PCD);
            }
        }
        public unsafe PointCloud_Datum()
        {
            PCM_PointCloud_Datum* pPCM_PCD = (PCM_PointCloud_Datum*)mapImport.@new(112);
            try
            {
                if (null == pPCM_PCD)
                {
                    m_pImp = null;
                }
                else
                {
                    m_pImp = PCM_PointCloud_Datum.PCM_PointCloud_Datum_Ctor(pPCM_PCD);
                }
            }
            finally
            {
                if (null == m_pImp)
                    PCM_PointCloud_Datum.delete(pPCM_PCD);
            }
        }
        void dispose()
        {
            unsafe
            {
                if (null != m_pImp)
                {
                    PCM_PointCloud_Datum.PCM_PointCloud_Datum_Dtor(m_pImp);
                    PCM_PointCloud_Datum.delete(m_pImp);
                    m_pImp = null;
                }
            }
        }

        public unsafe PointCloud_Datum op_Assign(PointCloud_Datum other)
        {
            PCM_PointCloud_Datum.op_Assign(m_pImp, other.m_pImp);
            return this;
        }

        /// <summary>
        /// The source-file and name members reach the native object through PCM_Datum functions,
        /// using the same pointer cast to PCM_Datum*. GridSurface_Datum makes identical calls.
        /// </summary>
        public unsafe bool RemoveSourceFile(uint i)
        {
            return PCM_Datum.RemoveSourceFile((PCM_Datum*)m_pImp, i);
        }
        public unsafe void ClearSourceFiles()
        {
            PCM_Datum.ClearSourceFiles((PCM_Datum*)m_pImp);
        }
        public unsafe uint SourceFileCount()
        {
            return PCM_Datum.SourceFileCount((PCM_Datum*)m_pImp);
        }

        /// <summary>
        /// Exposed to other .NET languages as SourceFile. An index at or past SourceFileCount()
        /// returns null instead of reaching native code: with two files, index 1 is read and index
        /// 2 gives null. The count is queried again on each access.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("SourceFile")]
        public unsafe string this[uint i]
        {
            get
            {
                string sRet = null;
                if (i < PCM_Datum.SourceFileCount((PCM_Datum*)m_pImp))
                {
                    sRet = new string(PCM_Datum.get_SourceFile((PCM_Datum*)m_pImp, i));
                }
                return sRet;
            }
        }
        /// <summary>
        /// Each read copies the native text into a new managed string, so the result does not
        /// depend on the native buffer afterwards. OutputFile works the same way.
        /// </summary>
        public unsafe string GroupName
        {
            get
            {
                return new string(PCM_Datum.get_GroupName((PCM_Datum*)m_pImp));
            }
        }
        public unsafe string OutputFile
        {
            get
            {
                return new string(PCM_Datum.get_OutputFile((PCM_Datum*)m_pImp));
            }
        }
        /// <summary>
        /// EPSG coordinate-system code, held as a 16-bit value, so codes above 65535 cannot be
        /// represented.
        /// </summary>
        public unsafe ushort EPSGCode
        {
            get
            {
                return PCM_PointCloud_Datum.get_EPSGCode(m_pImp);
            }
            set
            {
                PCM_PointCloud_Datum.set_EPSGCode(m_pImp, value);
            }
        }

        /// <summary>
        /// Returns the owned pointer without transferring ownership; it is freed on Dispose.
        /// </summary>
        public unsafe PCM_PointCloud_Datum* Imp()
        {
            return m_pImp;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Same ownership and source-file handling as PointCloud_Datum, over a native grid-surface
    /// datum that also carries grid creation parameters.
    /// </summary>
    public class GridSurface_Datum : System.IDisposable
    {
        private unsafe PCM_GridSurface_Datum* m_pImp;
        public unsafe GridSurface_Datum(GridSurface_Datum other)
        {
            PCM_GridSurface_Datum* pPCM_GSD = (PCM_GridSurface_Datum*)mapImport.@new(152);
            try
            {
                if (null == pPCM_GSD)
                {
                    m_pImp = null;
                }
                else
                {
                    m_pImp = PCM_GridSurface_Datum.PCM_GridSurface_Datum_Ctor(pPCM_GSD, other.m_pImp);
                }
            }
            finally
            {
                if (null == m_pImp)
                    PCM_GridSurface_Datum.delete(pPCM_GSD);
            }
        }
        public unsafe GridSurface_Datum()
        {
            PCM_GridSurface_Datum* pPCM_GSD = (PCM_GridSurface_Datum*)mapImport.@new(152);
            try
            {
                if (null == pPCM_GSD)
                {
                    m_pImp = null;
                }
                else
                {
                    m_pImp = PCM_GridSurface_Datum.PCM_GridSurface_Datum_Ctor(pPCM_GSD);
                }
            }
            finally
            {
                if (null == m_pImp)
                    PCM_GridSurface_Datum.delete(pPCM_GSD);
            }
        }
        void dispose()
        {
            unsafe
            {
                if (null != m_pImp)
                {
                    PCM_GridSurface_Datum.PCM_GridSurface_Datum_Dtor(m_pImp);
                    PCM_GridSurface_Datum.delete(m_pImp);
                    m_pImp = null;
                }
            }
        }

        public unsafe GridSurface_Datum op_Assign(GridSurface_Datum other)
        {
            PCM_GridSurface_Datum.op_Assign(m_pImp, other.m_pImp);
            return this;
        }

        public unsafe bool RemoveSourceFile(uint i)
        {
            return PCM_Datum.RemoveSourceFile((PCM_Datum*)m_pImp, i);
        }
        public unsafe void ClearSourceFiles()
        {
            PCM_Datum.ClearSourceFiles((PCM_Datum*)m_pImp);
        }
        public unsafe uint SourceFileCount()
        {
            return PCM_Datum.SourceFileCount((PCM_Datum*)m_pImp);
        }

        [System.Runtime.CompilerServices.IndexerName("SourceFile")]
        public unsafe string this[uint i]
        {
            get
            {
                string sRet = null;
                if (i < PCM_Datum.SourceFileCount((PCM_Datum*)m_pImp))
                {
                    sRet = new string(PCM_Datum.get_SourceFile((PCM_Datum*)m_pImp, i));
                }
                return sRet;
            }
        }
        public unsafe string GroupName
        {
            get
            {
                return new string(PCM_Datum.get_GroupName((PCM_Datum*)m_pImp));
            }
        }
        public unsafe string OutputFile
        {
            get
            {
                return new string(PCM_Datum.get_OutputFile((PCM_Datum*)m_pImp));
            }
        }
        /// <summary>
        /// Each read allocates a separate native GridCreateParams built from the datum's own
        /// parameters. The returned wrapper owns that object, and the caller should dispose it. To
        /// change the datum's parameters, assign a wrapper back through the setter.
        /// </summary>
        public unsafe GridCreateParams GridParams
        {
            get
            {
                return new GridCreateParams(PCM_GridSurface_Datum.get_GridParams(m_pImp));
            }
            set
            {
                // The native setter receives the raw pointer from value.Imp(). A null value throws
                // before the native call.
                PCM_GridSurface_Datum.set_GridParams(m_pImp, value.Imp());
            }
        }

        public unsafe PCM_GridSurface_Datum* Imp()
        {
            return m_pImp;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Holds no native state, so disposing it has nothing to release.
    /// </summary>
    public class PCMDataStore : System.IDisposable
    {
        // Constructors
        public PCMDataStore() { }

        void dispose()
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
