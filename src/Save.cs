/*
 * Stores player data in separate files under Application.persistentDataPath. Each file holds one
 * Base64 string written with BinaryWriter: the Rijndael encryption, in ECB mode with PKCS7
 * padding, of either a plain value or LitJson output. Each Save_Data method replaces its file
 * through FileMode.Create. Its matching load method reads the file back with
 * BinaryReader.ReadString, decrypts it with the same key string, and returns a default when the
 * file is absent. Every method reassigns the shared path field first, so that field only holds the
 * last file touched. Other classes reach this component through the static Instance set in Awake,
 * which Scane_Mess.Start relies on.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;
using UnityEngine;
using LitJson;

public class Save : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if a second Save component wakes later, it replaces this reference.
    /// </summary>
    public static Save Instance { get; private set; }

    private string path;
    private void Awake()
    {

        Instance = this;

        // Only an initial value; every save and load method overwrites path before using it.
        path = Application.persistentDataPath + "/SaveData.dat";

        print(path);


    }

    public void Save_Data_Name(string Name)
    {
        path = Application.persistentDataPath + "/SaveData_N.dat";
        // FileMode.Create truncates an existing file, so each save replaces the whole previous
        // content.
        FileStream stream = new FileStream(path, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(stream);
        string pString = RijndaelEncrypt(Name, "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
        // BinaryWriter writes the string with a length prefix, which is exactly what
        // BinaryReader.ReadString in the load methods expects.
        bw.Write(pString);
        bw.Flush();
        stream.Close();
    }

    public void Save_Data_Music(int music)
    {
        path = Application.persistentDataPath + "/SaveData_U.dat";
        FileStream stream = new FileStream(path, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(stream);
        // The music setting is stored as decimal text; load_Data_Music returns that text, or "1"
        // when nothing was saved.
        string pString = RijndaelEncrypt(music + "", "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
        bw.Write(pString);
        bw.Flush();
        stream.Close();
    }
    public void Save_Data_Gold(int Gold)
    {
        path = Application.persistentDataPath + "/SaveData_G.dat";
        FileStream stream = new FileStream(path, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(stream);
        string pString = RijndaelEncrypt(Gold.ToString(), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
        bw.Write(pString);
        bw.Flush();
        stream.Close();
    }
    public void Save_Data_Max(int maxscore)
    {
        path = Application.persistentDataPath + "/SaveData_M.dat";
        FileStream stream = new FileStream(path, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(stream);
        string pString = RijndaelEncrypt(maxscore.ToString(), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
        bw.Write(pString);
        bw.Flush();
        stream.Close();
    }

    public void Save_Data_AdDay()
    {
        path = Application.persistentDataPath + "/SaveData_D.dat";
        FileStream stream = new FileStream(path, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(stream);
        // DayOfYear runs from 1 to 366 (February 1 gives "32"), so the default "0" from
        // load_Data_ADTime matches no real day.
        string pString = RijndaelEncrypt(DateTime.Now.DayOfYear.ToString(), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
        bw.Write(pString);
        bw.Flush();
        stream.Close();
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    /// <param name="cards"></param>
    public void Save_Data(List<Cards_Type> cards)
    {
        path = Application.persistentDataPath + "/SaveData.dat";
        FileStream stream = new FileStream(path, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(stream);
        // The whole list is serialized to one JSON string and encrypted as a unit, so a partial
        // update means saving the full list again.
        string pString = RijndaelEncrypt(JsonMapper.ToJson(cards), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
        bw.Write(pString);
        bw.Flush();
        stream.Close();
    }

    public void Save_Data_Init_card( Init_Card_Save cards )
    {
        path = Application.persistentDataPath + "/SaveData_X.dat";
        FileStream stream = new FileStream(path, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(stream);
        string pString = RijndaelEncrypt(JsonMapper.ToJson(cards), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
        bw.Write(pString);
        bw.Flush();
        stream.Close();

    }


    public List<Cards_Type> load()
    {

        path = Application.persistentDataPath + "/SaveData.dat";

        List<Cards_Type> cards_list1;


        if (File.Exists(path))
        {

            FileStream stream = new FileStream(path, FileMode.Open);
            BinaryReader br = new BinaryReader(stream);
            cards_list1 = LitJson.JsonMapper.ToObject<List<Cards_Type>>(RijndaelDecrypt(br.ReadString(), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!"));
            stream.Close();

            return cards_list1;

        }
        else
        {
            // When no card file exists, the default is a single unlocked Att_Card. It is saved at
            // once, so later calls read it from disk.
            List<Cards_Type> cards_list = new List<Cards_Type>();

            Cards_Type Card_1 = new Cards_Type();

            Card_1.card_type = Card_Ctrl.Att_Card;
            Card_1.locking = false;

            cards_list.Add(Card_1);
            Save_Data(cards_list);

            return cards_list;
        }
    }


    public Init_Card_Save load_Data_init()
    {
        
        path = Application.persistentDataPath + "/SaveData_X.dat";

        if (File.Exists(path))
        {
            FileStream stream = new FileStream(path, FileMode.Open);
            BinaryReader br = new BinaryReader(stream);
            Init_Card_Save initCard = LitJson.JsonMapper.ToObject<Init_Card_Save>(RijndaelDecrypt(br.ReadString(), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!"));
            stream.Close();
            return initCard;

        }
        else
        {

            // All three slots default to Noon. This default is not written to disk; it stays a
            // default until Save_Data_Init_card is called.
            Init_Card_Save initCard = new Init_Card_Save();
            initCard.card1 = Card_Ctrl.Noon;
            initCard.card2 = Card_Ctrl.Noon;
            initCard.card3 = Card_Ctrl.Noon;

            return initCard;
        
        }

    
    }

    public string load_Data_Name()
    {

        path = Application.persistentDataPath + "/SaveData_N.dat";

        if (File.Exists(path))
        {
            FileStream stream = new FileStream(path, FileMode.Open);
            BinaryReader br = new BinaryReader(stream);
            string value = RijndaelDecrypt(br.ReadString(), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
            stream.Close();

            return value;

        }
        else
        {

            // null signals that no name has ever been saved, as opposed to a saved empty name.
            return null;
        }


    }


    /// <summary>
    /// 初始化时要返回的数据
    /// </summary>
    /// <returns></returns>
    public string  load_Data_Gold()
    {
        path = Application.persistentDataPath + "/SaveData_G.dat";

        if (File.Exists(path))
        {
            FileStream stream = new FileStream(path, FileMode.Open);
            BinaryReader br = new BinaryReader(stream);
            string value = RijndaelDecrypt(br.ReadString(), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
            stream.Close();

            return value;

        }
        else
        {
            // Values come back as strings, so callers must parse them; a missing gold file reads
            // as "0".
            return "0";
        }
    }

    public string load_Data_Max()
    {
       

        path = Application.persistentDataPath + "/SaveData_M.dat";

        if (File.Exists(path))
        {
            FileStream stream = new FileStream(path, FileMode.Open);
            BinaryReader br = new BinaryReader(stream);
            string value = RijndaelDecrypt(br.ReadString(), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
            stream.Close();

            return value;

        }
        else
        {
            return "0";
        }
    }

    public string load_Data_Music()
    {

        path = Application.persistentDataPath + "/SaveData_U.dat";

        if (File.Exists(path))
        {
            FileStream stream = new FileStream(path, FileMode.Open);
            BinaryReader br = new BinaryReader(stream);
            string value = RijndaelDecrypt(br.ReadString(), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
            stream.Close();

            return value;

        }
        else
        {
            return "1";
        }
    }

    public string load_Data_ADTime()
    {
        path = Application.persistentDataPath + "/SaveData_D.dat";

        if (File.Exists(path))
        {
            FileStream stream = new FileStream(path, FileMode.Open);
            BinaryReader br = new BinaryReader(stream);
            string value = RijndaelDecrypt(br.ReadString(), "REPLACE_WITH_32_BYTE_SAVE_KEY!!!");
            stream.Close();

            return value;

        }
        else
        {
            return "0";
        }
    }




    /// <summary>
    /// The key is the UTF-8 bytes of pKey, which must be 16, 24 or 32 bytes long or setting Key
    /// throws. ECB uses no IV, so only the key, mode and padding have to match in RijndaelDecrypt.
    /// PKCS7 pads to whole 16-byte blocks: a 5-byte value such as "12345" becomes 16 bytes, which
    /// is 24 Base64 characters, and an empty string still yields one full block.
    /// </summary>
    public static string RijndaelEncrypt(string pString, string pKey)
    {
        //密钥
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes(pKey);
       
        //待加密明文数组
        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(pString);
        
        //Rijndael加密算法
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
        
        ICryptoTransform cTransform = rDel.CreateEncryptor();
        //返回加密后的密文
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    /// <summary>
    /// Reverses RijndaelEncrypt: Base64-decode, decrypt, strip the PKCS7 padding, read the bytes as
    /// UTF-8. Invalid Base64 throws in FromBase64String, and a mismatched key or altered data can
    /// throw during the padding check; the load methods do not catch either.
    /// </summary>
    public static string RijndaelDecrypt(string pString, string pKey)
    {
        //密钥
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes(pKey);
       
        
        //解密明文数组
        byte[] toEncryptArray = Convert.FromBase64String(pString);
        
        //Rijndael解密算法
        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;
       
        ICryptoTransform cTransform = rDel.CreateDecryptor();
        
        //返回解密后的密文
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return UTF8Encoding.UTF8.GetString(resultArray);
    }


}


/// <summary>
/// LitJson serializes these public fields by name, so renaming one changes the JSON key and files
/// saved earlier no longer map onto it.
/// </summary>
public class Cards_Type
{
    public Card_Ctrl card_type;
    public bool locking;
}



public class Music
{
    public int music_set { get; set; }
}
