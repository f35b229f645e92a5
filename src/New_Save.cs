/*
 * Runs the name entry screen for a new save. It prompts with typewriter text, and the confirm
 * button posts the name with a score of zero to a ranking endpoint. On success it stores the name
 * through Save and Scane_Mess and hides the entry box. It then keeps two objects alive across
 * scenes and loads scene index 2 once the confirmation text finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Net;
using LitJson;
using UnityEngine.SceneManagement;

public class New_Save : MonoBehaviour
{
    public Text take;
    public Text put_Text;
    public Button queding;
    public GameObject Dont_Die;
    public GameObject Dont_Die_Music;
    // Start is called before the first frame update
    void Start()
    {
        string goUrl = "http://203.0.113.10:80//Updata_Myself_Rank";
        take.DOText("为自己起个好名字吧", 0.5f);
        queding.onClick.AddListener(() => {
            Dictionary<string, string> keyValues = new Dictionary<string, string>();
            keyValues.Add("name", put_Text.text);
            keyValues.Add("score", "0");
            // Empty input shows two chained prompts and returns before any request is sent.
            if (put_Text.text=="")
            {
                // A zero-duration DOText clears the previous message so the next one types in from
                // blank.
                take.DOText("", 0);
                take.DOText("我问你名字呢！", 0.5f).OnComplete(
                    () =>
                    {
                        take.DOText("", 0);
                        take.DOText("名字可不能是空的！", 0.5f);
                    }
                    );
                return;
            }
            try {//有发现名字会重复
                HTTP.Post(goUrl, keyValues);
            }
            catch (WebException exp)
            {
                print("错误代码" + exp.Message);
                // A WebException whose message contains 500 is reported as a duplicate name. Every
                // WebException returns without saving, so the player can edit the name and retry.
                if (exp.Message.Contains("500"))
                {
                    take.DOText("你名字和其他人重复啦！", 0.5f);
                }
                return;
            }
            catch (System.Exception exp)
            {
                put_Text.gameObject.transform.parent.gameObject.SetActive(false);
                take.DOText("", 0);
                Save.Instance.Save_Data_Name(put_Text.text);
                Scane_Mess.Instate.Name = put_Text.text;
                take.DOText(put_Text.text+" 这个名字不错", 0.5f).OnComplete(
                    () =>
                    {
                        // These objects are marked before LoadScene so they survive the scene
                        // switch.
                        DontDestroyOnLoad(Dont_Die_Music);
                        DontDestroyOnLoad(Dont_Die);
                        SceneManager.LoadScene(2);
                        gameObject.SetActive(false);
                    }
                    );
                return;
            }
            put_Text.gameObject.transform.parent.gameObject.SetActive(false);
            take.DOText("", 0);
            Save.Instance.Save_Data_Name(put_Text.text);
            Scane_Mess.Instate.Name = put_Text.text;
            take.DOText(put_Text.text + " 这个名字不错", 0.5f).OnComplete(
                () =>
                {
                    DontDestroyOnLoad(Dont_Die_Music);
                    DontDestroyOnLoad(Dont_Die);
                    SceneManager.LoadScene(2);
                    gameObject.SetActive(false);
                }
                );
        }
        );
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
