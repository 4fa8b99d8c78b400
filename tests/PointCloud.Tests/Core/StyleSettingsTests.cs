/*
 * Checks the shared Setting.PointCloudSetting. UpdateStyles builds its style list from the active
 * layer, and CurrentStyle tracks the layer's active stylization type. Checking a Rule writes its
 * visibility into the layer's native classified stylization and sends the document two strings.
 * Each test opens its own layer first because the setting and the active layer are shared.
 */
using Autodesk.Gis.Map;
using Autodesk.Gis.Map.Constants;
using Autodesk.Gis.Map.PointCloud;
using Xunit;

namespace PointCloud.Tests.Core
{
    public class StyleSettingsTests
    {
        [Fact]
        public void Setting_lists_the_layer_styles_and_follows_its_active_type()
        {
            TestHost.Open(new PointCloudLayer { HasClassification = true, ActiveStylization = CloudStylizationType.Classification });
            Setting setting = Setting.PointCloudSetting;
            setting.UpdateStyles();

            // The layer has classification only, so the list holds Classification, Elevation and
            // Preset, and the RGB style is null.
            Assert.Equal(new[] { "Classification", "Elevation", "Preset" },
                System.Linq.Enumerable.Select(setting.Styles, s => s.StyleName));
            Assert.Same(setting.ClassificationStyle, setting.CurrentStyle);
            Assert.Null(setting.RGBStyle);

            // Replacing the active layer changes CurrentStyle without another call to
            // UpdateStyles.
            MapAPI.ActivePointCloudLayer = new PointCloudLayer { ActiveStylization = CloudStylizationType.Elevation };
            Assert.Same(setting.ElevationStyle, setting.CurrentStyle);
        }

        [Fact]
        public unsafe void Checking_a_rule_writes_its_visibility_to_the_layer_and_redraws()
        {
            PointCloudLayer layer = new PointCloudLayer { HasClassification = true, ActiveStylization = CloudStylizationType.Classification };
            var doc = TestHost.Open(layer);
            Setting.PointCloudSetting.UpdateStyles();
            Stylization native = new Stylization(StylizationType.eLiDAR_Class);
            native.AppendRule(new StyleRule());
            layer.ClassifiedStylization = (System.IntPtr)native.Imp();
            // Setting receives a copy while the layer handle points at native, so the assertions
            // on native show that the rule's change reaches the layer itself.
            Setting.ClassifiedStylization = new Stylization(native);

            Rule rule = new Rule("Ground", 0, true) { Index = 0 };
            // Unchecking the rule at index 0 hides native's first rule and sends the two strings
            // checked below.
            rule.Checked = false;

            Assert.False(native[0].visible);
            Assert.Equal(new[] { "_DMCommand\n", "ID_CMD_DM_ELEMENT_UPDATE\n" }, doc.SentStrings);

            // Index 5 is past the single rule, so checking it changes nothing and sends no further
            // strings.
            rule.Index = 5;
            rule.Checked = true;
            Assert.False(native[0].visible);
            Assert.Equal(2, doc.SentStrings.Count);
        }
    }
}
