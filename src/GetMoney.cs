/*
 * Reward popup: SetText writes the amount into the child named "PauseText", the OK button hides
 * the popup, and each enable requests video ad setup.
 */
using UnityEngine;
using UnityEngine.UI;
public class GetMoney : MonoBehaviour
{
    Text text;

    void Start()
    {

    }

    public void OnClickOk()
    {
        Deactivate();
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    public void SetText(int num)
    {
        gameObject.transform.Find("PauseText").GetComponent<Text>().text = num.ToString();
    }

    public void OnEnable()
    {
        Debug.Log("VIDEO---GetMoney--" + BusinessManager.VIDEO);
          BusinessManager.instance.Call_InitVideoAd();
    }
}
