/*
 * Initializes the localizator from an XML file of string elements keyed by numeric id, then checks
 * that ids 1 and 2 return their text and the absent id 3 returns "error".
 */
using Core.Localizator;
using Xunit;

namespace Tests.Core
{
    public class LocalizatorManagerTests : SceneTest
    {
        [Fact]
        public void LinesAreFoundByIdAndUnknownIdsGiveError()
        {
            string path = WriteFile("lang.xml", "<data><string id=\"1\">first</string><string id=\"2\">second</string></data>");

            LocalizatorManager.Instance.Initialize(path);

            Assert.Equal("first", LocalizatorManager.Instance.GetString(1));
            Assert.Equal("second", LocalizatorManager.Instance.GetString(2));
            Assert.Equal("error", LocalizatorManager.Instance.GetString(3));
        }
    }
}
