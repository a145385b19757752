/*
 * Checks UnitPack's lookups between the saved unit names and the names shown to the user, and the
 * decimal choices offered for each shown name.
 */
using Xunit;

namespace BulkWndSave.Tests
{
    public class UnitPackTests
    {
        [Fact]
        public void UnitsMapBetweenSavedAndShownNamesWithTheirDecimals()
        {
            UnitPack units = new UnitPack();
            Assert.Equal("mm,cm,Inches,m,km,Feet,Feet+Inch,Imperial,Miles,間,尺,寸,分,海里", string.Join(",", units.GetDispArray()));
            Assert.Equal("0,1,2,3", string.Join(",", units.GetDecArray("mm")));
            Assert.Equal("0,1,2,3,4,5,6,7,8,9", string.Join(",", units.GetDecArray("海里")));
            Assert.Equal("1,2,4,8,16,32,64", string.Join(",", units.GetDecArray("Imperial")));
            // Decimal lists are keyed by shown name, so a saved name such as Shaku gives null.
            Assert.Null(units.GetDecArray("Shaku"));
            Assert.Equal("Shaku", units.GetUkUnitName("尺"));
            Assert.Equal("尺", units.GetJpUnitName("Shaku"));
            Assert.Equal("Feet+Inch", units.GetJpUnitName("Feet+Inch"));
            // Each lookup run in the wrong direction returns an empty string, while Feet+Inch is
            // the same in both.
            Assert.Equal(string.Empty, units.GetUkUnitName("Shaku"));
            Assert.Equal(string.Empty, units.GetJpUnitName("尺"));
        }
    }
}
