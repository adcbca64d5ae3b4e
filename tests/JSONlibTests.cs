/*
 * Checks the JSONlib helpers. Array elements come back re-serialised as compact JSON text. The
 * typed getters succeed only when the member exists with the matching JSON type and otherwise
 * return false. Malformed input throws a JsonException instead of returning false.
 */
using Newtonsoft.Json;
using Xunit;

namespace DesktopCardService.Tests
{
    public class JSONlibTests
    {
        [Fact]
        public void ArrayElementsComeBackAsJsonTexts()
        {
            string[] table = JSONlib.getJsonStringTable(@"[{""a"": ""2026-01-02T03:04:05Z""}, 5]");

            // The space after the colon is dropped, and the date-shaped string keeps its exact
            // text rather than being converted.
            Assert.Equal(new[] { @"{""a"":""2026-01-02T03:04:05Z""}", "5" }, table);
        }

        [Fact]
        public void MembersAreFoundOnlyWithTheirType()
        {
            string json = @"{""s"":""text"",""n"":1,""b"":true}";

            Assert.True(JSONlib.getJsonStringValue(json, "s", out string s));
            Assert.Equal("text", s);
            Assert.False(JSONlib.getJsonStringValue(json, "n", out s));
            // On a type mismatch the out value is null, not the member's text.
            Assert.Null(s);
            Assert.False(JSONlib.getJsonStringValue(json, "missing", out s));
            Assert.True(JSONlib.getJsonBoolValue(json, "b", out bool b));
            Assert.True(b);
            Assert.False(JSONlib.getJsonBoolValue(json, "s", out b));
        }

        [Fact]
        public void TextThatIsNotJsonThrows()
        {
            // Text after a complete array is rejected as well, not ignored.
            Assert.ThrowsAny<JsonException>(() => JSONlib.getJsonStringTable("[1] trailing"));
            Assert.ThrowsAny<JsonException>(() => JSONlib.getJsonStringValue("{\"a\":", "a", out _));
        }
    }
}
