/*
 * Runs the login panel: restores saved credentials, edits the user name or password from keyboard
 * input, and signs in through AVUser. Network callbacks only set CheckIEMIState, and Update turns
 * each code into a tip, saved credentials, a device check or loading scene 1. When the account
 * requires it, the MD5 of the Android serial is looked up in the IEMIWhiteList class before entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using AVOSCloud;
using System.Linq;
using System.Collections.Generic;
using System;


public class csUtilsPanelLogin : MonoBehaviour
{
    public Image m_UserNameSelectedImg;
    public Image m_PasswordSelectedImg;
    public Text m_UserNameText;
    public Text m_PasswordText;
    public CanvasGroup m_TipsGroup;
    public Text m_TipsText;

    private bool m_UserNameSelected;
    private bool m_PasswordSelected;

    /// <summary>
    /// Codes: 0 idle, 1 login or query failed, 2 allowed without device check, 3 device check
    /// needed, 4 check pending, 5 device not listed, 6 device listed, 7 account not runnable.
    /// </summary>
    int CheckIEMIState;

    public Toggle m_RemeberPWD;

    private string SNCode = string.Empty;
    private string userId = string.Empty;

    public Text m_TempFiledText;
    // Use this for initialization
    void Start()
    {
        m_UserNameText.text = PlayerPrefs.GetString("UserName", string.Empty);
        m_PasswordText.text = PlayerPrefs.GetString("Password", string.Empty);
        // Any stored value other than 0 turns the remember toggle on.
        m_RemeberPWD.isOn = PlayerPrefs.GetInt("RemeberPWD", 0) == 0 ? false : true;
        SelectUserNameInputField();
        // Reads the Android Build.SERIAL field, which CheckIEMI hashes later.
        AndroidJavaObject buildInfo = new AndroidJavaObject("android.os.Build");
        SNCode = buildInfo.GetStatic<string>("SERIAL");
    }

    public void SelectUserNameInputField()
    {
        // The guard keeps a repeated selection from overwriting m_TempFiledText, which mirrors the
        // active field and is edited together with it.
        if (!m_UserNameSelected)
        {
            m_UserNameSelectedImg.enabled = true;
            m_PasswordSelectedImg.enabled = false;
            m_UserNameSelected = true;
            m_PasswordSelected = false;
            m_TempFiledText.text = m_UserNameText.text;
        }
    }

    public void SelectPasswordInputField()
    {
        if (!m_PasswordSelected)
        {
            m_UserNameSelectedImg.enabled = false;
            m_PasswordSelectedImg.enabled = true;
            m_UserNameSelected = false;
            m_PasswordSelected = true;
            m_TempFiledText.text = m_PasswordText.text;
        }
    }

    public void LoginAction()
    {
        // Stopped by name before a new tip so a running fade doesn't keep lowering the fresh tip's
        // alpha.
        StopCoroutine("TipsFadeOut");
        if (string.IsNullOrEmpty(m_UserNameText.text))
        {
            m_TipsText.text = "提示：用户名不正确";
            m_TipsGroup.alpha = 1f;
            StartCoroutine("TipsFadeOut");
        }
        else if (string.IsNullOrEmpty(m_PasswordText.text))
        {
            m_TipsText.text = "提示：密码不正确";
            m_TipsGroup.alpha = 1f;
            StartCoroutine("TipsFadeOut");
        }
        else
        {
            Login(m_UserNameText.text, m_PasswordText.text);
        }
    }

    void Login(string userName, string pwd)
    {
        // The continuation only records a result code; the UI is changed later when Update reads
        // it.
        AVUser.LogInAsync(userName, pwd).ContinueWith(t =>
        {
            if (t.IsFaulted || t.IsCanceled)
            {
                // 登录失败（可能是密码错误）
                CheckIEMIState = 1;
            }
            else
            {
                // A signed-in account whose "Runnable" field is false gets code 7; otherwise its
                // id is kept for the whitelist query and its "CheckIEMI" field picks code 3 or 2.
                bool runnable = t.Result.Get<bool>("Runnable");
                if (runnable)
                {
                    userId = t.Result.ObjectId;
                    bool needCheckIEMI = t.Result.Get<bool>("CheckIEMI");
                    if (needCheckIEMI)
                    {
                        CheckIEMIState = 3;
                    }
                    else
                    {
                        CheckIEMIState = 2;
                    }
                    csUtilsSettings.m_Watermark = t.Result.Get<string>("watermark");
                }
                else
                {
                    CheckIEMIState = 7;
                }
            }
        });
    }

    void Update()
    {
        if (CheckIEMIState == 1)//登陆失败
        {
            // Each branch resets or advances the code first, so its action runs once per result.
            CheckIEMIState = 0;
            m_TipsText.text = "提示：请填写正确用户名和密码";
            m_TipsGroup.alpha = 1f;
            StartCoroutine("TipsFadeOut");
        }
        else if (CheckIEMIState == 2)//登陆成功
        {
            // With the toggle off, saved user name and password are cleared rather than kept from
            // an earlier session.
            if (m_RemeberPWD.isOn)
            {
                PlayerPrefs.SetString("UserName", m_UserNameText.text);
                PlayerPrefs.SetString("Password", m_PasswordText.text);
                PlayerPrefs.SetInt("RemeberPWD", 1);
            }
            else
            {
                PlayerPrefs.SetString("UserName", string.Empty);
                PlayerPrefs.SetString("Password", string.Empty);
                PlayerPrefs.SetInt("RemeberPWD", 0);
            }
            CheckIEMIState = 0;
            Application.LoadLevel(1);
        }

        else if (CheckIEMIState == 3)//登陆成功
        {
            if (m_RemeberPWD.isOn)
            {
                PlayerPrefs.SetString("UserName", m_UserNameText.text);
                PlayerPrefs.SetString("Password", m_PasswordText.text);
                PlayerPrefs.SetInt("RemeberPWD", 1);
            }
            else
            {
                PlayerPrefs.SetString("UserName", string.Empty);
                PlayerPrefs.SetString("Password", string.Empty);
                PlayerPrefs.SetInt("RemeberPWD", 0);
            }
            // Code 4 leaves Update idle while the whitelist query runs; its callback then sets 1,
            // 5 or 6.
            CheckIEMIState = 4;
            CheckIEMI();
        }

        else if (CheckIEMIState == 5)//过滤手机失败
        {
            CheckIEMIState = 0;
            m_TipsText.text = "提示：该设备不允许使用本游戏";
            m_TipsGroup.alpha = 1f;
            StartCoroutine("TipsFadeOut");
        }
        else if (CheckIEMIState == 6)//过滤手机成功
        {
            CheckIEMIState = 0;
            Application.LoadLevel(1);
        }
        else if (CheckIEMIState == 7)//禁止运行
        {
            CheckIEMIState = 0;
            m_TipsText.text = "提示：该设备不允许使用本游戏";
            m_TipsGroup.alpha = 1f;
            StartCoroutine("TipsFadeOut");
        }
    }

    void CheckIEMI()
    {
        string enSNCode= MD5(SNCode);
        AVQuery<AVObject> query = new AVQuery<AVObject>("IEMIWhiteList").WhereEqualTo("userID", userId).WhereEqualTo("IEMI", enSNCode);
        query.FindAsync().ContinueWith(t =>
        {
            if (t.IsFaulted || t.IsCanceled)
            {
                CheckIEMIState = 1;
                return;
            }
            IEnumerable<AVObject> results = t.Result;
            int count = results.Count();
            // Any matching row for this user and hashed serial lets the device in; zero rows give
            // code 5.
            if (count == 0)//查无结果，不让登录
            {
                CheckIEMIState = 5;
            }
            else//查到结果，允许登录
            {
                CheckIEMIState = 6;
            }
        });
    }

    string MD5(string str)
    {
        // Hashes the string's bytes in the default encoding and returns the 16-byte digest as 32
        // uppercase hex digits, BitConverter's "0A-1B-..." form with the dashes removed.
        byte[] sor = System.Text.Encoding.Default.GetBytes(str);
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] result = md5.ComputeHash(sor);
        return BitConverter.ToString(result).Replace("-", string.Empty);
    }

    /// <summary>
    /// Keeps the tip fully visible for 2 seconds, then lowers alpha by the frame time each frame,
    /// so from 1 it fades in about one second, and pins it at 0.
    /// </summary>
    IEnumerator TipsFadeOut()
    {
        yield return new WaitForSeconds(2f);
        while (m_TipsGroup.alpha > 0)
        {
            m_TipsGroup.alpha -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        m_TipsGroup.alpha = 0;
    }

    public void DoneAction()
    {
        // Done moves from the user name to the password field, and from the password field starts
        // the login.
        if (m_UserNameSelected)
        { SelectPasswordInputField(); }
        else if (m_PasswordSelected)
        { LoginAction(); }
    }

    public void InputChar(string str)
    {
        // Key labels are trimmed; the space key's blank is kept.
        if (str != " ") str = str.Trim();
        // Each field is capped at 12 characters: with 11 typed one more is accepted, at 12 input
        // is ignored; text goes to both the field and its mirror.
        if (m_UserNameSelected && m_UserNameText.text.Length < 12)
        {
            m_TempFiledText.text += str;
            m_UserNameText.text += str;
        }
        else if (m_PasswordSelected && m_PasswordText.text.Length < 12)
        {
            m_TempFiledText.text += str;
            m_PasswordText.text += str;
        }
    }

    public void DeleteChar()
    {
        // Removes the last character from the active field and its mirror; an empty field is left
        // alone.
        if (m_UserNameSelected && !string.IsNullOrEmpty(m_UserNameText.text))
        {
            m_TempFiledText.text = m_TempFiledText.text.Remove(m_TempFiledText.text.Length - 1, 1);
            m_UserNameText.text = m_UserNameText.text.Remove(m_UserNameText.text.Length - 1, 1);
        }
        else if (m_PasswordSelected && !string.IsNullOrEmpty(m_PasswordText.text))
        {
            m_TempFiledText.text = m_TempFiledText.text.Remove(m_TempFiledText.text.Length - 1, 1);
            m_PasswordText.text = m_PasswordText.text.Remove(m_PasswordText.text.Length - 1, 1);
        }
    }
}
