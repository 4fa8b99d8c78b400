/*
 * Wraps a native point cloud stylization object in a managed, disposable class. Each constructor
 * first allocates native storage with new_ManagedStylization and then builds the object in it with
 * a native constructor helper, keeping whatever that helper returns in m_imp. The remaining
 * members forward through m_imp to native helpers: assignment, comparison, type, value range, and
 * a rule list that can be appended to and read by index. Dispose runs the native destructor, frees
 * the storage and clears m_imp, so the wrapper should not be used after disposal.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Gis.Map.Constants;

namespace Autodesk.Gis.Map.PointCloud
{
    public class Stylization : IDisposable
    {
        /// <summary>
        /// Native object owned by this wrapper. It stays null when allocation returns null, and the
        /// forwarding members pass it to the native helpers as it is.
        /// </summary>
        unsafe PointCloudStylization* m_imp;

        //! \brief Prototype copy constructor.
        public unsafe Stylization(PointCloudStylization* other)
        {
            // Allocation and construction are separate steps: the storage comes first, then the
            // copy constructor helper fills it from the given native object.
            PointCloudStylization* target = (PointCloudStylization*)ManagedCloudStylizationHelpers.new_ManagedStylization();
            try
            {
                if (target != null)
                    m_imp = ManagedCloudStylizationHelpers.ManagedStylization_copyctor(target, other);
                else
                    m_imp = null;
            }
            catch (Exception)
            {
                // If construction throws, the storage allocated above is freed before the
                // exception is rethrown.
                ManagedCloudStylizationHelpers.delete_ManagedStylization(target);
                throw;
            }
        }

        //! \brief Managed side copy constructor.
        public unsafe Stylization(Stylization other)
        {
            PointCloudStylization* target = (PointCloudStylization*)ManagedCloudStylizationHelpers.new_ManagedStylization();
            try
            {
                // Because other.m_imp is read inside the try, a null other throws here, and the
                // catch frees the allocated storage before the exception propagates.
                if (target != null)
                    m_imp = ManagedCloudStylizationHelpers.ManagedStylization_copyctor(target, other.m_imp);
                else
                    m_imp = null;
            }
            catch (Exception)
            {
                ManagedCloudStylizationHelpers.delete_ManagedStylization(target);
                throw;
            }
        }

        //! \brief Constructs a new Stylization of specified type with no dimension and no rules.
        public unsafe Stylization(StylizationType st)
        {
            // The managed and native type enums are converted by a plain cast, so their numeric
            // values must line up.
            PointCloudStylization* target = (PointCloudStylization*)ManagedCloudStylizationHelpers.new_ManagedStylization();
            try
            {
                if (target != null)
                    m_imp = ManagedCloudStylizationHelpers.ManagedStylization_ctor(target, (CloudStylizationType)st);
                else
                    m_imp = null;
            }
            catch (Exception)
            {
                ManagedCloudStylizationHelpers.delete_ManagedStylization(target);
                throw;
            }
        }

        //! \brief Constructs a new Stylization with undefined type and no dimension and no rules.
        public unsafe Stylization()
        {
            PointCloudStylization* target = (PointCloudStylization*)ManagedCloudStylizationHelpers.new_ManagedStylization();
            try
            {
                if (target != null)
                    m_imp = ManagedCloudStylizationHelpers.ManagedStylization_ctor(target);
                else
                    m_imp = null;
            }
            catch (Exception)
            {
                ManagedCloudStylizationHelpers.delete_ManagedStylization(target);
                throw;
            }
        }

        //! \brief destructor.
        private unsafe void DisposeUnmanaged()
        {
            // This guard makes repeated Dispose calls harmless, because m_imp is cleared after the
            // first release.
            if (m_imp != null)
            {
                // The destructor runs before the storage is freed, which mirrors the two-step
                // construction.
                ManagedCloudStylizationHelpers.ManagedStylization_dtor(m_imp);
                ManagedCloudStylizationHelpers.delete_ManagedStylization(m_imp);
                m_imp = null;
            }
        }

        //! \brief Assignement operator.
        [System.Runtime.CompilerServices.SpecialName]
        public unsafe Stylization op_Assign(Stylization other)
        {
            // Copies the native state of other into this object's existing native object. No new
            // storage is allocated, and both wrappers keep their own pointers.
            ManagedCloudStylizationHelpers.ManagedStylization_Assign(m_imp, other.m_imp);

            // Returning this lets assignment calls be chained.
            return this;
        }

        //! \brief Equality operator.
        [System.Runtime.CompilerServices.SpecialName]
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool op_Equality(Stylization other)
        {
            return ManagedCloudStylizationHelpers.ManagedStylization_Equality(m_imp, other.m_imp);
        }

        //! \brief Inequality operator.
        [System.Runtime.CompilerServices.SpecialName]
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool op_Inequality(Stylization other)
        {
            return ManagedCloudStylizationHelpers.ManagedStylization_Inequality(m_imp, other.m_imp);
        }

        //! \brief Returns the stylization type.
        public unsafe StylizationType Type
        {
            get
            {
                return (StylizationType)ManagedCloudStylizationHelpers.ManagedStylization_Get_Type(m_imp);
            }
        }

        //! \brief Returns the minimum value of the stylization dimension.
        public unsafe double minValue
        {
            get
            {
                // The helper returns a pointer to the native value, and dereferencing it copies
                // the double out.
                return *ManagedCloudStylizationHelpers.ManagedStylization_minValue(m_imp);
            }
        }

        //! \brief Returns the maximum value of the stylization dimension.
        public unsafe double maxValue
        {
            get
            {
                return *ManagedCloudStylizationHelpers.ManagedStylization_maxValue(m_imp);
            }
        }

        //! \brief Appends a new rule to the stylization.
        public unsafe void AppendRule(StyleRule rule)
        {
            // A null rule is ignored rather than passed to native code.
            if (null != rule)
                ManagedCloudStylizationHelpers.ManagedStylization_AppendRule(m_imp, rule.Imp());
        }

        //! \brief Returns the number of rules in the stylization.
        public unsafe uint RuleCount()
        {
            return ManagedCloudStylizationHelpers.ManagedStylization_RuleCount(m_imp);
        }

        //! \brief Gets the style rule at the specified index
        [System.Runtime.CompilerServices.IndexerName("Rule")]
        public unsafe StyleRule this[uint i]
        {
            get
            {
                // The index is checked against the current rule count. With 3 rules, index 2
                // yields a new StyleRule wrapping the native rule, and index 3 yields null.
                if (i < ManagedCloudStylizationHelpers.ManagedStylization_RuleCount(m_imp))
                    return new StyleRule(ManagedCloudStylizationHelpers.ManagedStylization_getRule(m_imp, i));
                else return null;
            }

        }

        //! \brief Returns the pointer to the native Stylization. 
        //!  !!! Internal use only !!!.
        public unsafe PointCloudStylization* Imp()
        {
            return m_imp;
        }

        //! \brief Managed side destructor.
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The native object is released only when disposing is true; a call with false does
            // nothing.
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
