/*
 * Shows a number as two digits on the Display7Seg children "Ge" and "Shi", rightmost digit first.
 */
using UnityEngine;
using UnityEngine.UI;
using weldarex;

public class TimeSetter : MonoBehaviour {

    Display7Seg ge;
    Display7Seg shi;

    Display7Seg[] numSeg = new Display7Seg[2];

    void Awake()
    {
        ge = transform.GetChildComponent<Display7Seg>("Ge");
        shi = transform.GetChildComponent<Display7Seg>("Shi");
        // Slot 0 holds the last digit, slot 1 the one before it.
        numSeg[0] = ge;
        numSeg[1] = shi;
    }

    public void SetLife(int lifeNum)
    {
        string digits = lifeNum.ToString();

        // Resetting to '0' first means a value of 5 shows 0 and 5, and 30 shows 3 and 0.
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
