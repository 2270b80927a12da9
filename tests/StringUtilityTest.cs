/*
 * Checks StringUtility's static split, join, random-string and counting helpers and its instance
 * padding method against expected outputs. Null arguments to Split or Join, and an empty array
 * passed to Join, give null rather than an empty result.
 */
using System.Linq;
using Common.Utilitys;
using Xunit;

namespace Common.Tests
{
    public class StringUtilityTest
    {
        [Fact]
        public void SplitsAndJoins()
        {
            // An empty field between separators or before the first one becomes the placeholder,
            // but a trailing empty field stays empty, also after a two-character separator. An
            // empty separator leaves the string whole.
            Assert.Equal(new[] { "a", "-", "b" }, StringUtility.Split("a,,b", ",", "-"));
            Assert.Equal(new[] { "-", "a", "" }, StringUtility.Split(",a,", ",", "-"));
            Assert.Equal(new[] { "a", "b" }, StringUtility.Split("a::b", "::", "-"));
            Assert.Equal(new[] { "a", "" }, StringUtility.Split("a::", "::", "-"));
            Assert.Equal(new[] { "a,b" }, StringUtility.Split("a,b", "", "-"));
            Assert.Null(StringUtility.Split(null, ",", "-"));
            Assert.Null(StringUtility.Split("a", null, "-"));

            // Join takes any element type and keeps empty strings as empty fields.
            Assert.Equal("1, 2, 3", StringUtility.Join(new[] { 1, 2, 3 }, ", "));
            Assert.Equal("a,,b", StringUtility.Join(new[] { "a", "", "b" }, ","));
            Assert.Null(StringUtility.Join(new int[0], ","));
            Assert.Null(StringUtility.Join(new[] { "a" }, null));
        }

        [Fact]
        public void FormatsToSize()
        {
            StringUtility utility = new StringUtility();
            // Size 5 pads ab with three spaces. Centering puts two spaces on the left and one on
            // the right. A string longer than the size is returned whole, not cut.
            Assert.Equal("ab   ", utility.StringFormat("ab", 5, "left"));
            Assert.Equal("  ab ", utility.StringFormat("ab", 5, "center"));
            Assert.Equal("   ab", utility.StringFormat("ab", 5, "right"));
            Assert.Equal("abc", utility.StringFormat("abc", 2, "left"));
        }

        [Fact]
        public void MakesRandomStrings()
        {
            // 200 characters make it near certain that an uppercase letter and more than ten
            // distinct characters appear. GetRandomString uses letters and digits, while
            // GetSimpleRandomString uses only digits and lowercase letters.
            string random = StringUtility.GetRandomString(200);
            Assert.Equal(200, random.Length);
            Assert.True(random.All(char.IsLetterOrDigit));
            Assert.Contains(random, char.IsUpper);
            Assert.True(random.Distinct().Count() > 10);

            string simple = StringUtility.GetSimpleRandomString(200);
            Assert.Equal(200, simple.Length);
            Assert.True(simple.All(c => char.IsDigit(c) || char.IsLower(c)));
            Assert.True(simple.Distinct().Count() > 10);

            // A length of zero or below gives an empty string rather than an exception.
            Assert.Equal("", StringUtility.GetRandomString(0));
            Assert.Equal("", StringUtility.GetSimpleRandomString(-1));
        }

        [Fact]
        public void CountsChar()
        {
            Assert.Equal(3, StringUtility.CountChar("banana", 'a'));
            Assert.Equal(0, StringUtility.CountChar("banana", 'x'));
        }
    }
}
