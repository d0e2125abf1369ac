using UnityEngine;

namespace weldarex
{
    /// <summary>
    /// One seven-segment digit: segments holds the segment objects a to g (top, top right, bottom
    /// right, bottom, bottom left, top left, middle), and setChar lights those of the digit given.
    /// </summary>
    public class Display7Seg : MonoBehaviour
    {
        public GameObject[] segments = new GameObject[7];
        public char shownChar = ' ';

        // Bit i set lights segment i (a = bit 0); digits 0-9.
        private static readonly int[] digitMasks = { 0x3F, 0x06, 0x5B, 0x4F, 0x66, 0x6D, 0x7D, 0x07, 0x7F, 0x6F };

        public void setChar(char c)
        {
            shownChar = c;
            int mask = char.IsDigit(c) ? digitMasks[c - '0'] : 0;
            for (int i = 0; i < segments.Length; i++)
            {
                segments[i].SetActive((mask & (1 << i)) != 0);
            }
        }
    }
}
