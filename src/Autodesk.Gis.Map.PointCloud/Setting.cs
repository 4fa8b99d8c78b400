/*
 * Keeps the point cloud styling state for the ribbon in one shared Setting, reached through
 * PointCloudSetting. Each Style is built lazily, and the classification, intensity and RGB styles
 * are built only when MapPCUtil reports that data exists. UpdateStyles pulls the three Stylization
 * objects from MapPCUtil into static fields, rebuilds the matching Style rules from them and picks
 * the current style from the active stylization type. The constructor runs UpdateStyles once and
 * then subscribes it to MapPCUtil.StyleContextChanged, so every style context change refreshes the
 * rules, the current style and the property notifications.
 */
using System;
using Autodesk.Windows;
using System.Collections.ObjectModel;
using Autodesk.Gis.Map.Utilities;
using Autodesk.Gis.Map.Project;

namespace Autodesk.Gis.Map.PointCloud
{
    /// <summary>
    /// class Setting used to keep point cloud environment information.
    /// </summary>
    public class Setting : RibbonItem
    {
        #region Declarations
        private Style m_ClassificationStyle = null;

        public Style ClassificationStyle
        {
            get
            {
                // Stays null while MapPCUtil reports no classification data; once created, the
                // instance is reused even if that report later changes.
                if (null == m_ClassificationStyle && MapPCUtil.HasClassification())
                    m_ClassificationStyle = new Style(ManagedMapPointCloud.Resource.String("Classification"), StylizationType.eLiDAR_Class);
                return m_ClassificationStyle;
            }
        }

        private Style m_ElevationStyle = null;

        public Style ElevationStyle
        {
            get
            {
                if (null == m_ElevationStyle)
                    m_ElevationStyle = new Style(ManagedMapPointCloud.Resource.String("Elevation"), StylizationType.eElevation);
                return m_ElevationStyle;
            }
        }

        private Style m_IntensityStyle = null;

        public Style IntensityStyle
        {
            get
            {
                // Like ClassificationStyle, this returns null while there is no intensity data and
                // nothing has been created yet.
                if (null == m_IntensityStyle && MapPCUtil.HasIntensity())
                    m_IntensityStyle = new Style(ManagedMapPointCloud.Resource.String("Intensity"), StylizationType.eIntensity);
                return m_IntensityStyle;
            }
        }

        private Style m_RGBStyle = null;

        public Style RGBStyle
        {
            get
            {
                // Returns null until RGB data is reported; after that the same RGB Style is
                // reused.
                if (null == m_RGBStyle && MapPCUtil.HasRGB())
       			{
				  m_RGBStyle = new Style(ManagedMapPointCloud.Resource.String("RGB"), StylizationType.eRGB);
       			}
                return m_RGBStyle;
            }
        }

        private Style m_ByLayerStyle = null;

        public Style ByLayerStyle
        {
            get
            {
                // The label is chosen once, at first access, from MapPCUtil.IsByColor; later reads
                // return the same Style with that label.
                if (null == m_ByLayerStyle)
                {
                    string sStyle;

                    if (MapPCUtil.IsByColor())
       			   {
				       sStyle = ManagedMapPointCloud.Resource.String("ByColor");
       			   }
                    else
            			{
				       sStyle = ManagedMapPointCloud.Resource.String("Preset");
            			}

                    m_ByLayerStyle = new Style(sStyle, StylizationType.eNone);
                }
                return m_ByLayerStyle;
            }
        }

        public ObservableCollection<Style> Styles
        {
            get
            {
                // A new collection is built on every read, in a fixed order: classification,
                // elevation, intensity, RGB, then by-layer. The three optional styles are added
                // only when MapPCUtil reports their data.
                var styles = new ObservableCollection<Style>();

                if (MapPCUtil.HasClassification())
                    styles.Add(ClassificationStyle);

                styles.Add(ElevationStyle);

                if (MapPCUtil.HasIntensity())
                    styles.Add(IntensityStyle);

                if (MapPCUtil.HasRGB())
                    styles.Add(RGBStyle);

                styles.Add(ByLayerStyle);

                return styles;
            }
        }

        public Style CurrentStyle
        {
            get
            {
                // Set only by UpdateStyles, and only when the active stylization type matches one
                // of the five styles.
                return m_current;
            }
        }

        public bool HasCreateSurface
        {
            get
            {
                return MapPCUtil.HasCreateSurface();
            }
        }

        public bool HasCreateIndex
        {
            get
            {
                return MapPCUtil.HasCreateIndex();
            }
        }

        public bool HasExportPointCloud
        {
            get
            {
                return MapPCUtil.HasExportPointCloud();
            }
        }

        private Style m_current = null;

        private static Setting m_singleton = null;
        #endregion

        #region Properties
        /// <summary>
        /// Filled by reference in UpdateStyles through MapPCUtil.GetStylizationData. Any of the
        /// three can be null, and then its Style keeps its earlier rules.
        /// </summary>
        public static Stylization ClassifiedStylization = null;

        public static Stylization ElevationStylization = null;

        public static Stylization IntensityStylization = null;

        public static Stylization CurrentStylization
        {
            get
            {
                Stylization stylization = null;
                
                // Goes through the singleton and creates it if needed. RGB and by-layer styles
                // have no Stylization here, so for them the result is null.
                var eCurrent = PointCloudSetting.CurrentStyle.StyleType;

                if (StylizationType.eLiDAR_Class == eCurrent)
                    stylization = ClassifiedStylization;
                else if (StylizationType.eElevation == eCurrent)
                    stylization = ElevationStylization;
                else if (StylizationType.eIntensity == eCurrent)
                    stylization = IntensityStylization;
                
 
                return stylization;
            }
        }

        public static Setting PointCloudSetting
        {
            get
            {
                // Created on first read; later reads return the same instance, whose constructor
                // also subscribes it to style context changes.
                if (null == m_singleton)
                    m_singleton = new Setting();

                return m_singleton;
            }
        }
        #endregion

        /// <summary>
        /// class constructor.
        /// </summary>

        #region Setting

        public Setting()
        {
            UpdateStyles();

            // The first UpdateStyles reads the initial state directly; after this subscription,
            // every StyleContextChanged reruns UpdateStyles through the handler.
            MapPCUtil.StyleContextChanged += MapPCUtil_StyleContextChanged;
        }

        #endregion

        /// <summary>
        /// Convert AutoCAD color to media color.
        /// </summary>
        #region AutoCADColorToMediaColor

        public static System.ValueType AutoCADColorToMediaColor(Autodesk.AutoCAD.Colors.Color acadColor)
        {
            // Color.FromRgb gives an opaque color with alpha 255; the result is returned boxed as
            // ValueType.
            return System.Windows.Media.Color.FromRgb(acadColor.Red, acadColor.Green, acadColor.Blue);
        }

        #endregion

        /// <summary>
        /// Update style environment information.
        /// </summary>
        #region UpdateStyles

        public void UpdateStyles()
        {
            // The getters of these three flags query MapPCUtil on each read, so notifying them is
            // all that is needed to publish new values.
            NotifyPropertyChanged("HasCreateSurface");
            NotifyPropertyChanged("HasCreateIndex");
            NotifyPropertyChanged("HasExportPointCloud");

            // The active type decides below which Style becomes current. For example, eElevation
            // selects ElevationStyle, whose rules were just rebuilt from ElevationStylization.
            var current = MapPCUtil.GetActiveStylization();

            MapPCUtil.GetStylizationData(ref ClassifiedStylization, ref ElevationStylization, ref IntensityStylization);

            if (null != ClassifiedStylization)
                UpdateClassificationStyle(ClassifiedStylization);

            if (null != ElevationStylization)
                UpdateElevationStyle(ElevationStylization);

            if (null != IntensityStylization)
                UpdateIntensityStyle(IntensityStylization);

            // RGB and by-layer styles get no rules from a Stylization, so their rule lists are
            // disabled. RGBStyle is touched only when RGB data exists, because otherwise its
            // getter can return null.
            if (true == MapPCUtil.HasRGB())
                RGBStyle.IsRulesEnabled = false;

            ByLayerStyle.IsRulesEnabled = false;
            
            Style style = null;

            if (StylizationType.eNone == current)
                style = ByLayerStyle;
            else if (StylizationType.eLiDAR_Class == current)
                style = ClassificationStyle;
            else if (StylizationType.eElevation == current)
                style = ElevationStyle;
            else if (StylizationType.eIntensity == current)
                style = IntensityStyle;
            else if (StylizationType.eRGB == current)
                style = RGBStyle;

            // An unmatched type leaves m_current and the notifications unchanged, and so does a
            // matched style whose getter returned null.
            if (null != style)
            {
                m_current = style;
                NotifyPropertyChanged("Styles");
                NotifyPropertyChanged("CurrentStyle");
            }
        }

        #endregion

        #region Update Styles

        public void UpdateClassificationStyle(Stylization style)
        {
            string sText = null;

            uint i = 0;
            uint ruleCount = style.RuleCount();
            // When a full set of 14 rules already exists, colors and visibility are updated in
            // place, so the existing Rule objects and their labels are kept. This path indexes
            // Rules by the stylization's positions, so ruleCount must not exceed 14.
            if (ClassificationStyle.Rules.Count == 14)
            {
                for (i = 0; i < ruleCount; i++)
                {
                    var rule = style[i];
                    ClassificationStyle.Rules[(int)i].Color = AutoCADColorToMediaColor(rule.color);
                    ClassificationStyle.Rules[(int)i].Checked = rule.visible;
                }
            }
            else
            {
                // Otherwise the list is rebuilt with one Rule per stylization entry, labeled
                // ClassType0 through ClassType13 from resources. For an index above 13 no case
                // matches, and sText keeps the previous label.
                ClassificationStyle.Rules.Clear();

                for (i = 0; i < ruleCount; i++)
                {
				var rule = style[i];

				switch (i)
           		  	{
				case 0:
					sText = ManagedMapPointCloud.Resource.String("ClassType0");
					break;
				case 1:
					sText = ManagedMapPointCloud.Resource.String("ClassType1");
					break;
				case 2:
					sText = ManagedMapPointCloud.Resource.String("ClassType2");
					break;
				case 3:
					sText = ManagedMapPointCloud.Resource.String("ClassType3");
					break;
				case 4:
					sText = ManagedMapPointCloud.Resource.String("ClassType4");
					break;
				case 5:
					sText = ManagedMapPointCloud.Resource.String("ClassType5");
					break;
				case 6:
					sText = ManagedMapPointCloud.Resource.String("ClassType6");
					break;

				case 7:
					sText = ManagedMapPointCloud.Resource.String("ClassType7");
					break;

				case 8:
					sText = ManagedMapPointCloud.Resource.String("ClassType8");
					break;
				case 9:
					sText = ManagedMapPointCloud.Resource.String("ClassType9");
					break;

				case 10:
					sText = ManagedMapPointCloud.Resource.String("ClassType10");
					break;

				case 11:
					sText = ManagedMapPointCloud.Resource.String("ClassType11");
					break;

				case 12:
					sText = ManagedMapPointCloud.Resource.String("ClassType12");
					break;

				case 13:
					sText = ManagedMapPointCloud.Resource.String("ClassType13");
					break;
			    }

                    var styleRule = new Rule(sText, AutoCADColorToMediaColor(rule.color), rule.visible);
                    // Index records the position in the Stylization; for example, the rule built
                    // from style[3] gets Index 3.
                    styleRule.Index = (int)i;
                    ClassificationStyle.Rules.Add(styleRule);
                }
            }

            // Selects the first rule as current, which requires the stylization to hold at least
            // one rule.
            ClassificationStyle.CurrentRule = ClassificationStyle.Rules[0];
        }

        public void UpdateElevationStyle(Stylization style)
        {
            // Always rebuilt, unlike the classification list, since each label is derived from the
            // range values.
            ElevationStyle.Rules.Clear();

            uint i = 0;
            uint ruleCount = style.RuleCount();
            for (i = 0; i < ruleCount; i++)
            {
                var rule = style[i];

                double max = rule.maxValue;
                double min = rule.minValue;

                // The label shows the range in current-culture formatting; for example, minValue 0
                // and maxValue 12.5 give "0 - 12.5".
                var styleRule = new Rule(min.ToString() + " - " + max.ToString(), AutoCADColorToMediaColor(rule.color), rule.visible);
                styleRule.Index = (int)i;
                ElevationStyle.Rules.Add(styleRule);
            }

            ElevationStyle.CurrentRule = ElevationStyle.Rules[0];
        }

        /// <summary>
        /// Same steps as UpdateElevationStyle, applied to the intensity ranges and IntensityStyle.
        /// </summary>
        public void UpdateIntensityStyle(Stylization style)
        {
            IntensityStyle.Rules.Clear();

            uint i = 0;
            uint ruleCount = style.RuleCount();
            for (i = 0; i < ruleCount; i++)
            {
                var rule = style[i];

                double max = rule.maxValue;
                double min = rule.minValue;

                var styleRule = new Rule(min.ToString() + " - " + max.ToString(), AutoCADColorToMediaColor(rule.color), rule.visible);
                styleRule.Index = (int)i;
                IntensityStyle.Rules.Add(styleRule);
            }

            IntensityStyle.CurrentRule = IntensityStyle.Rules[0];
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// Ignores sender and arguments; any style context change triggers a full UpdateStyles.
        /// </summary>
        public void MapPCUtil_StyleContextChanged(object sender, StyleContextArgs e)
        {
            UpdateStyles();
        }

        #endregion
    }
}
