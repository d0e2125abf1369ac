using UnityEngine;
using Xunit;

namespace Tests
{
    public class BuildTests
    {
        static weldarex.Display7Seg Digit(string name, Transform parent)
        {
            var digit = new GameObject(name).AddComponent<weldarex.Display7Seg>();
            digit.transform.SetParent(parent);
            for (int i = 0; i < 7; i++) digit.segments[i] = new GameObject("seg" + i);
            return digit;
        }

        [Fact]
        public void LivesBoardShowsTwoDigitsOnItsSevenSegmentChildren()
        {
            new Play("Splash");
            var board = new GameObject("Lives");
            var ones = Digit("Ge", board.transform);
            var tens = Digit("Shi", new GameObject("Frame") { transform = { parent = board.transform } }.transform);
            board.AddComponent<LivesSetter>().SetLife(17);
            Assert.Equal('7', ones.shownChar);
            Assert.Equal('1', tens.shownChar);
            Assert.Equal(new[] { true, true, true, false, false, false, false }, System.Array.ConvertAll(ones.segments, s => s.activeSelf));
            Assert.Equal("Lives/Frame/Shi, Display7Seg", tens.GetFullName());
            Object.DestroyImmediate(tens);
            Assert.Equal("null, Invalid Component", tens.GetFullName());
        }
    }
}
