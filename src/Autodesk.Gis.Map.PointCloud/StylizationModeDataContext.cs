/*
 * Ribbon items for the point-cloud stylization UI. Rule mirrors one rule of a stylization as a
 * checkable, colored entry. Style groups a named stylization's rules in an observable collection
 * and tracks the current selection. Toggling a Rule writes its visibility into
 * Setting.CurrentStylization at its Index, stores the three stylizations through MapPCUtil under a
 * document lock, and sends two commands to the active document. The other setters only update
 * fields and raise change notifications.
 */
#region Using directives
using Autodesk.AutoCAD.ApplicationServices.Core;
using System.Collections.ObjectModel;
using Autodesk.Windows;
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using System.Windows.Media;
#endregion
namespace Autodesk.Gis.Map.PointCloud
{
    public class Rule : RibbonItem
    {

        public Rule(string ruleName, System.ValueType color, bool isChecked)
        {
            m_isChecked = isChecked;
            m_sRuleName = ruleName;
            m_color = color;
            // Index starts at 0. It selects which stylization rule Checked updates, so it has to
            // be set to the rule's position.
            m_index = 0;
        }
        public bool Checked
        {
            get
            {
                return m_isChecked;
            }
            set
            {
                if (m_isChecked != value)
                {
					m_isChecked = value;
					Stylization sd = Setting.CurrentStylization;
				     // Index is cast to uint, so a negative index wraps around: -1 becomes
				     // 4294967295 and fails the range check, leaving the stylization untouched. A
				     // null current stylization is skipped as well.
				     if(null != sd && (uint)(Index) < sd.RuleCount())
				{
					sd[(uint)(Index)].visible = m_isChecked;
					Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
					// The lock is held only while MapPCUtil stores the classified, elevation and
					// intensity stylizations, and it is released before the commands are sent.
					DocumentLock docLock =doc.LockDocument();
					MapPCUtil.SetStylizationData(Setting.ClassifiedStylization,Setting.ElevationStylization,Setting.IntensityStylization);
					docLock.Dispose();
					doc.SendStringToExecute("_DMCommand\n",true,false,false);
					doc.SendStringToExecute("ID_CMD_DM_ELEMENT_UPDATE\n",true,false,false);
				}
					// Raised for every real change, even when no stylization rule was updated.
					NotifyPropertyChanged("Checked");
					
				}
            }
        }
        public string RuleName
        {
            get
            {
                return m_sRuleName;
            }
            // Unlike Checked and Color, RuleName raises no change notification.
            set
            {
                if (m_sRuleName != value)
                {
                    m_sRuleName = value;
                }
            }
        }
        public System.ValueType Color
        {
            get
            {
                return m_color;
            }
            set
            {
                // Boxed values are compared by reference here, so assigning an equal color in a
                // new box still counts as a change and raises the notification.
                if (m_color != value)
                {
                    m_color = value;
                    NotifyPropertyChanged("Color");
                }
            }
        }

        public int Index
        {
            get
            {
                return m_index;
            }
            set
            {
                m_index = value;
            }
        }

        // Attributes
        bool m_isChecked;
        string m_sRuleName;
        System.ValueType m_color;
		int m_index;
    }

    /// <summary>
    /// Groups the Rule entries of one stylization type. The Rules collection is created once in the
    /// constructor, so callers fill it in place and collection-change events reach bound views.
    /// </summary>
    public class Style : RibbonItem
    {
        // Constructors
        public Style(string strName, StylizationType styleType)
        {
            m_name = strName;
            m_styleType = styleType;
            m_isRulesEnabled = true;
            m_rules = new ObservableCollection<Rule>();
        }

        // Operations
        public string StyleName { get { return m_name; } }
        public StylizationType StyleType { get { return m_styleType; } }
        public ObservableCollection<Rule> Rules { get { return m_rules; } }
        public Rule CurrentRule {
            get
            {
                return m_current;
            }
            set
            {
                // Null is ignored, so once a rule is selected the selection can move to another
                // rule but can never be cleared.
                if ((null != value) && (m_current != value))
                {
                    m_current = value;
                    NotifyPropertyChanged("CurrentRule");
                }
            }
        }
        public bool IsRulesEnabled
        {
            get { return m_isRulesEnabled; }
            set
            {
                if (m_isRulesEnabled != value)
                {
                    m_isRulesEnabled = value;
                    // Raised only when the value actually changes.
                    NotifyPropertyChanged("IsRulesEnabled");
                }
            }
        }
        // Attributes
        string m_name;
        StylizationType m_styleType;
        bool m_isRulesEnabled;
        ObservableCollection<Rule> m_rules;
        Rule m_current;
    }

}
