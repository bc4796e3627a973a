/*
 * Checks that the three data builders keep one entry per key, with a later Set for the same key
 * replacing the earlier value.
 */
using Struct.PIM.Api.Models.Shared;
using Xunit;

namespace Struct.PIM.Api.Tests
{
    public class DataBuilderTests
    {
        [Fact]
        public void SettingAKeyAgainOverwritesItsValue()
        {
            var localized = new LocalizedDataBuilder<string>().Set("en-GB", "old").Set("da-DK", "dansk").Set("en-GB", "new");
            Assert.Equal("new", localized.Get("en-GB"));
            // A key never set gives the type's default: null for string here, 0 for the int
            // builder below.
            Assert.Null(localized.Get("de-DE"));
            Assert.Equal(2, localized.Result().Count);

            var segmented = new SegmentedDataBuilder<int>().Set("web", 1).Set("print", 2).Set("web", 3);
            Assert.Equal(3, segmented.Get("web"));
            Assert.Equal(0, segmented.Get("mobile"));
            Assert.Equal(2, segmented.Result().Count);

            var both = new SegmentedLocalizedDataBuilder<string>().Set("en-GB", "web", "a").Set("en-GB", "print", "b").Set("en-GB", "web", "c");
            Assert.Equal("c", both.Get("en-GB", "web"));
            Assert.Null(both.Get("da-DK", "web"));
            Assert.Equal(2, both.Result().Count);
        }
    }
}
