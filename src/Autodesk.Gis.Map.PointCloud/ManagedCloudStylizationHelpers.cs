/*
 * Gives a native PointCloudStylization a C++-style lifetime from managed code: raw storage,
 * constructor, copy constructor, destructor, assignment and equality. The stylization owns a
 * growable rule array (pointer, count and capacity) and a value range. The copy constructor
 * duplicates the array so that no two stylizations share one. Assignment is destruction followed
 * by copying. Appending through the public method widens the range, while the private AppendRule
 * used for copies leaves the range untouched.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Gis.Map.Constants;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// Construction, copy, comparison and rule access for the native stylization.
    /// </summary>
    public static unsafe class ManagedCloudStylizationHelpers
    {
        public static void* new_ManagedStylization()
        {
            // This allocates raw storage only. Run a constructor before use, and run the
            // destructor before delete_ManagedStylization, which frees just the struct and not its
            // rules.
            return mapImport.@new((ulong)sizeof(PointCloudStylization));
        }

        public static void delete_ManagedStylization(PointCloudStylization* p)
        {
            mapImport.delete(p);
        }

        public static PointCloudStylization* ManagedStylization_ctor(PointCloudStylization* p)
        {
            return ManagedStylization_ctor(p, CloudStylizationType.None);
        }

        public static PointCloudStylization* ManagedStylization_ctor(PointCloudStylization* p, CloudStylizationType type)
        {
            *p = default(PointCloudStylization);
            p->m_type = type;
            return p;
        }

        public static PointCloudStylization* ManagedStylization_copyctor(PointCloudStylization* p, PointCloudStylization* other)
        {
            *p = *other;
            // The bitwise copy brought other's type and range, but also its rule pointer.
            // Resetting these fields makes the loop build an array owned by this object.
            p->m_rules = null;
            p->m_count = 0;
            p->m_capacity = 0;
            for (uint i = 0; i < other->m_count; i++)
                AppendRule(p, &other->m_rules[i]);
            return p;
        }

        public static void ManagedStylization_dtor(PointCloudStylization* p)
        {
            mapImport.delete(p->m_rules);
            p->m_rules = null;
            p->m_count = 0;
            p->m_capacity = 0;
        }

        public static void ManagedStylization_Assign(PointCloudStylization* p, PointCloudStylization* other)
        {
            // Without this check the destructor would free the rules before they were copied.
            if (p == other)
                return;
            ManagedStylization_dtor(p);
            ManagedStylization_copyctor(p, other);
        }

        public static bool ManagedStylization_Equality(PointCloudStylization* p, PointCloudStylization* other)
        {
            // Equal counts let the loop index both arrays with the same i.
            if (p->m_type != other->m_type || p->m_minValue != other->m_minValue ||
                p->m_maxValue != other->m_maxValue || p->m_count != other->m_count)
                return false;
            for (uint i = 0; i < p->m_count; i++)
            {
                if (!PointCloudStyleRule.Equals(&p->m_rules[i], &other->m_rules[i]))
                    return false;
            }
            return true;
        }

        public static bool ManagedStylization_Inequality(PointCloudStylization* p, PointCloudStylization* other)
        {
            return !ManagedStylization_Equality(p, other);
        }

        public static CloudStylizationType ManagedStylization_Get_Type(PointCloudStylization* p)
        {
            return p->m_type;
        }

        /// <summary>
        /// Returns a pointer, so callers can read or overwrite the range in place.
        /// </summary>
        public static double* ManagedStylization_minValue(PointCloudStylization* p)
        {
            return &p->m_minValue;
        }

        public static double* ManagedStylization_maxValue(PointCloudStylization* p)
        {
            return &p->m_maxValue;
        }

        /// <summary>
        /// Appends a copy of the rule; the stylization's range grows to cover the rule's range.
        /// </summary>
        public static void ManagedStylization_AppendRule(PointCloudStylization* p, PointCloudStyleRule* rule)
        {
            // The first rule sets the range outright, because the zeroed range would otherwise
            // pull it toward 0. For example, rules 5..9 then 2..6 give 5..9 and then 2..9, not
            // 0..9.
            if (0 == p->m_count)
            {
                p->m_minValue = rule->m_minValue;
                p->m_maxValue = rule->m_maxValue;
            }
            else
            {
                p->m_minValue = Math.Min(p->m_minValue, rule->m_minValue);
                p->m_maxValue = Math.Max(p->m_maxValue, rule->m_maxValue);
            }
            AppendRule(p, rule);
        }

        public static uint ManagedStylization_RuleCount(PointCloudStylization* p)
        {
            return p->m_count;
        }

        public static PointCloudStyleRule* ManagedStylization_getRule(PointCloudStylization* p, uint i)
        {
            // There is no bounds check: i must be below the rule count.
            return &p->m_rules[i];
        }

        private static void AppendRule(PointCloudStylization* p, PointCloudStyleRule* rule)
        {
            // Capacity doubles when the array is full, going 0, 4, 8, 16; reallocation keeps the
            // rules already stored.
            if (p->m_count == p->m_capacity)
            {
                p->m_capacity = Math.Max(4u, p->m_capacity * 2);
                IntPtr size = (IntPtr)(p->m_capacity * sizeof(PointCloudStyleRule));
                p->m_rules = (PointCloudStyleRule*)(null == p->m_rules
                    ? Marshal.AllocHGlobal(size)
                    : Marshal.ReAllocHGlobal((IntPtr)p->m_rules, size));
            }
            p->m_rules[p->m_count++] = *rule;
        }
    }
}
