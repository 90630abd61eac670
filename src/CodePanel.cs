using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The passcode keypad. Four digits are compared with Game_Controller.PassCode: the right code
/// opens the door and moves on to the next lock, a wrong one clears the entry.
/// </summary>
public class CodePanel : MonoBehaviour
{
    public Text Code_Txt, Msg_Txt;

    void OnEnable()
    {
        Code_Txt.text = string.Empty;
        Msg_Txt.text = string.Empty;
    }

    public void Press_Digit(int n)
    {
        Code_Txt.text += n.ToString();
        if (Code_Txt.text.Length < 4)
            return;
        if (Code_Txt.text == Game_Controller.Instance.PassCode.ToString())
        {
            Game_Controller.Instance.Open_PassDoor();
            Game_Controller.Instance.Call_LockAgain();
            gameObject.SetActive(false);
        }
        else
        {
            Msg_Txt.text = "WRONG CODE!";
            Code_Txt.text = string.Empty;
        }
    }
}
