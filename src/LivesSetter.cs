/*
 * Shows a number as two digits on the Display7Seg children "Ge" and "Shi", filled from the
 * rightmost digit.
 */
using UnityEngine;
using UnityEngine.UI;

using weldarex;

public class LivesSetter : MonoBehaviour {

    Display7Seg ge;
    Display7Seg shi;

    Display7Seg[] numSeg = new Display7Seg[2];

    void Awake()
    {
        ge = transform.GetChildComponent<Display7Seg>("Ge");
        shi = transform.GetChildComponent<Display7Seg>("Shi");
        // Slot 0 takes the last digit and slot 1 the one before it.
        numSeg[0] = ge;
        numSeg[1] = shi;
    }

    public void SetLife(int lifeNum)
    {
        string digits = lifeNum.ToString();

        // Zeroing first gives one-digit values a leading zero: 7 shows as 0 and 7, while 42 shows
        // 4 and 2.
        foreach (var item in numSeg)
        {
            item.setChar('0');
        }

        for (int i = 0; i < digits.Length; i++)
        {
            numSeg[i].setChar(char.Parse(digits.Substring(digits.Length - i - 1, 1)));
        }
    }
}
