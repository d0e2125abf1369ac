/*
 * A boost-item slot reads its count from BoostPanel.m_Instance.itemQuantity at index id minus one,
 * and shows that count with a button label that depends on its state. Select writes a PlayerPrefs
 * value for the item (extraScore 50, or extraBall_1 or extraBall_2 set to 1) and shows the count
 * one lower. Unselect sets that same key back to 0. Neither method changes itemQuantity itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostItem : MonoBehaviour
{
    public int id;
    public int quantity;
    public Text quantityText, btn_Text;

    public float timer = 0;

    

    public enum itemState
    {
        none, normal, chosen, empty
    }
    public itemState m_state;

    private void Update()
    {
        timer += Time.deltaTime;
    }

    public void Reset()
    {
        // id is 1-based, so id 1 reads itemQuantity[0]. A count above zero gives the normal PICK
        // state, and zero or less gives the empty BUY state.
        if (BoostPanel.m_Instance.itemQuantity[id - 1] > 0)
        {
            SetState(itemState.normal);
            quantityText.text = "x" + BoostPanel.m_Instance.itemQuantity[id - 1].ToString();
        }
        else 
        {
            SetState(itemState.empty);
            quantityText.text = "x0";
        }

        quantity = BoostPanel.m_Instance.itemQuantity[id - 1];
    }

    /// <summary>
    /// Sets the button label and m_state together. The none case leaves both unchanged, and only
    /// the chosen case plays a sound.
    /// </summary>
    private void SetState(itemState state)
    {
        switch (state)
        {
            case itemState.none:
                break;

            case itemState.normal:
                btn_Text.text = "PICK";
                m_state = itemState.normal;
                break;

            case itemState.chosen:
                SelectManager.instance.PlayUISound("back");
                btn_Text.text = "EQUIPPED";
                m_state = itemState.chosen;
                break;

            case itemState.empty:
                btn_Text.text = "BUY";
                m_state = itemState.empty;
                break;
        }

    }

    public void Unselect()
    {
        quantityText.text = "x" + (BoostPanel.m_Instance.itemQuantity[id - 1]).ToString();
        SelectManager.instance.PlayUISound("back");

        if (id == 1)
        {
            PlayerPrefs.SetInt("extraScore", 0);
        }
        else if(id == 2)
        {
            PlayerPrefs.SetInt("extraBall_1", 0);
                    
        }
        else if (id == 3)
        {
            PlayerPrefs.SetInt("extraBall_2", 0);

        }
        SetState(itemState.normal);
    }

    public void Select()
    {
        // The shown count drops by one as a preview of spending the item, but the stored quantity
        // stays the same.
        quantityText.text = "x" + (BoostPanel.m_Instance.itemQuantity[id - 1] - 1).ToString();


        if (id == 1)
        {
            PlayerPrefs.SetInt("extraScore", 50);
        }
        else if (id == 2)
        {
            PlayerPrefs.SetInt("extraBall_1", 1);

        }
        else if (id == 3)
        {
            PlayerPrefs.SetInt("extraBall_2", 1);

        }
        SetState(itemState.chosen);
    }

}
