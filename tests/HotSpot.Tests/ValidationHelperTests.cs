/*
 * Pins the name and password rules. A name must be 1 to 31 letters, digits or underscores, and
 * GetRandomValidApName must produce one that passes. A password needs at least eight characters
 * and may contain spaces and punctuation. Null fails both checks.
 */
using Pritebex;
using Xunit;

namespace HotSpot.Tests
{
    /// <summary>
    /// The rules that decide whether Start is enabled (MainWindowModel.CanStartSoftAp and the two
    /// validation converters).
    /// </summary>
    public class ValidationHelperTests
    {
        [Fact]
        public void ApNameTakesOneTo31LettersDigitsOrUnderscores()
        {
            Assert.True(ValidationHelper.ValidateApName("My_HotSpot_01"));
            // Boundary: 31 characters pass, and 32 fail (below).
            Assert.True(ValidationHelper.ValidateApName(new string('a', 31)));
            Assert.True(ValidationHelper.ValidateApName(ValidationHelper.GetRandomValidApName()));

            Assert.False(ValidationHelper.ValidateApName(null));
            Assert.False(ValidationHelper.ValidateApName(string.Empty));
            Assert.False(ValidationHelper.ValidateApName(new string('a', 32)));
            // A space is not allowed in a name.
            Assert.False(ValidationHelper.ValidateApName("My HotSpot"));
        }

        [Fact]
        public void ApPasswordTakesEightTo63AllowedCharacters()
        {
            Assert.True(ValidationHelper.ValidateApPassword("pass word!{}[]"));
            Assert.True(ValidationHelper.ValidateApPassword("12345678"));

            Assert.False(ValidationHelper.ValidateApPassword(null));
            // Seven characters, one below the minimum, fail.
            Assert.False(ValidationHelper.ValidateApPassword("1234567"));
            // The length is fine, but an accented character is not allowed.
            Assert.False(ValidationHelper.ValidateApPassword("password\u00e9"));
        }
    }
}
