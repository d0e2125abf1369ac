using UnityEngine;
using Xunit;

namespace Tests
{
    public class BuildTests
    {
        [Fact]
        public void SevenSegmentDigitLightsItsSegments()
        {
            Play.Run("Splash", "");
            var digit = new GameObject("Ge").AddComponent<weldarex.Display7Seg>();
            for (int i = 0; i < 7; i++) digit.segments[i] = new GameObject("seg" + i);
            digit.setChar('7');
            Assert.Equal(new[] { true, true, true, false, false, false, false }, System.Array.ConvertAll(digit.segments, s => s.activeSelf));
        }
    }
}
