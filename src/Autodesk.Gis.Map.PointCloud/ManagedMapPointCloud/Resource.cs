/*
 * Looks up localized strings by key through one shared ComponentResourceManager bound to the
 * Resource type's resources.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Interop;

namespace ManagedMapPointCloud
{
    /// <summary>
    /// class Resource used to search string from localized resource file.
    /// </summary>
    internal class Resource
    {
        #region Declarations
        private static System.ComponentModel.ComponentResourceManager Manager = new System.ComponentModel.ComponentResourceManager(typeof(Resource));
        #endregion

        #region Constructor

        protected Resource()
        {
        }

        #endregion

        #region String

        /// <summary>
        /// Each call uses the single static Manager, so callers pass only a key and get its text
        /// for the current UI culture.
        /// </summary>
        public static string String(string sId)
        {
            return Manager.GetString(sId);
        }

        #endregion
    }
}
