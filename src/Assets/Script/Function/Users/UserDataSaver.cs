/*
 * Saves and loads UserData.Instance as XML through an encrypting stream from DataSecurity, with
 * the key and IV given as GUID strings. LoadSaveData must run first, since it records the file
 * name that Save later reuses.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using DataSecurity;

public class UserDataSaver
{
	//保存先
    public static string dataFilename = "data.bytes";
	//暗号化
    public static string key = Security.DefaultKey;
    public static string iv = Security.DefaultIV;
	//アイテム購入時に更新
    public static string currentSaveFilename = string.Empty;

	/// <summary>
	/// 起動時にユーザーデータをロードする
	/// 起動時にしか使われない
	/// </summary>
	/// <param name="filename"></param>
	public static void LoadSaveData(string filename)
    {
		//アイテム購入時に更新するため
		currentSaveFilename = filename;
		
		//ファイルが存在しない場合は初期ファイルを吐き出す
		if(!File.Exists(filename))
		{
			// Writes the current Instance, still at its defaults, so there is a file to read back.
			SaveData(filename);
		}

		//暗号化
        System.Guid cryptKey = new System.Guid(key);
        System.Guid cryptIv = new System.Guid(iv);

		//保存されたファイルを読み込む
		StreamReader sr = DataSecurity.Stream.CreateCryptoStreamReader(filename, cryptKey.ToByteArray(), cryptIv.ToByteArray(), FileMode.Open);

        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(UserData));
            // Replaces the singleton with the loaded object.
            UserData.Instance = (UserData)serializer.Deserialize(sr);
        }
        finally
        {
            // Closed in finally so the file is released even when deserializing throws.
            sr.Close();
        }
    }

	/// <summary>
	/// セーブデータを吐き出す
	/// </summary>
	/// <param name="filename"></param>
    public static void SaveData(string filename)
    {
        UserData save = UserData.Instance;
        System.Guid cryptKey = new System.Guid(key);
        System.Guid cryptIv = new System.Guid(iv);

        // FileMode.Create overwrites any existing file.
        StreamWriter sw = DataSecurity.Stream.CreateCryptoStreamWriter(filename, cryptKey.ToByteArray(), cryptIv.ToByteArray(), FileMode.Create);
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(UserData));
            serializer.Serialize(sw, save);
        }
        finally
        {
            sw.Close();
        }
    }
    
	/// <summary>
	/// 更新時にセーブする
	/// </summary>
    public static void Save()
    {
        SaveData(currentSaveFilename);
    }
}
