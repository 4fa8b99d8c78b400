/*
 * Checks Stylization and StyleRule. AppendRule skips null, the indexer gives null past the last
 * rule, and the stylization's range spans its rules. Copies made by the copy constructors or
 * op_Assign are independent of their source and survive its double Dispose.
 */
using Autodesk.Gis.Map.PointCloud;
using Xunit;

namespace PointCloud.Tests.Core
{
    public class StylizationTests
    {
        private static StyleRule NewRule(double min, double max, bool visible)
        {
            return new StyleRule { minValue = min, maxValue = max, visible = visible };
        }

        [Fact]
        public void Rules_append_count_and_index_with_null_past_the_end()
        {
            Stylization elevation = new Stylization(StylizationType.eElevation);
            for (int i = 0; i < 5; i++)
                elevation.AppendRule(NewRule(i * 10, i * 10 + 10, i % 2 == 0));
            // A null rule is not appended, so the count stays at 5.
            elevation.AppendRule(null);

            Assert.Equal(StylizationType.eElevation, elevation.Type);
            Assert.Equal(5u, elevation.RuleCount());
            // Rule 3 was made with i = 3: minimum 30, maximum 40, and visible false because 3 is
            // odd.
            Assert.Equal(30, elevation[3].minValue);
            Assert.False(elevation[3].visible);
            Assert.Null(elevation[5]);
            // The range runs from the first rule's minimum, 0, to the fifth rule's maximum, 50.
            Assert.Equal(0, elevation.minValue);
            Assert.Equal(50, elevation.maxValue);
        }

        [Fact]
        public void Copies_are_independent_and_assignment_makes_equal()
        {
            Stylization original = new Stylization(StylizationType.eIntensity);
            original.AppendRule(NewRule(0, 255, true));
            Stylization copy = new Stylization(original);
            Assert.True(copy.op_Equality(original));

            // The indexer gives the copy's own rule. Editing that rule and appending another leave
            // original untouched while making the two unequal.
            copy[0].visible = false;
            copy.AppendRule(NewRule(255, 300, true));
            Assert.True(original[0].visible);
            Assert.Equal(1u, original.RuleCount());
            Assert.True(copy.op_Inequality(original));

            Stylization other = new Stylization();
            other.op_Assign(copy);
            Assert.True(other.op_Equality(copy));
            Assert.Equal(2u, other.RuleCount());
            copy.Dispose();
            copy.Dispose();
            // other still has its second rule, with maximum 300, after copy has been disposed
            // twice.
            Assert.Equal(300, other[1].maxValue);

            StyleRule rule = new StyleRule(original[0]);
            rule.minValue = 7;
            Assert.Equal(0, original[0].minValue);
            // op_Assign returns its target, here holding rule's edited minimum of 7.
            Assert.Equal(7, new StyleRule().op_Assign(rule).minValue);
            rule.Dispose();
            rule.Dispose();
        }
    }
}
