/*
 * Loads the game's data tables once, when the single instance is first created. Each table comes
 * as two encrypted resources. The first is a key file, decrypted with the fixed key and IV from
 * Security, whose text holds the table's own key and IV. The second is the table data, decrypted
 * with that key and IV and read by XmlSerializer as the table's type.
 */
using UnityEngine;
using System.IO;
using System;
using System.Xml.Serialization;

using Shared;
using DataSecurity;

public class GlobalInitialize
{
    private GlobalInitialize(){}
    private static GlobalInitialize m_uniqueInstance = null;
    public static GlobalInitialize Instance
    {
        get
        {
            if (m_uniqueInstance == null)
            {
                m_uniqueInstance = new GlobalInitialize();
                InitGlobalInitialize();
            }

            return m_uniqueInstance;
        }
    }

    public void Create()
    {
        if (m_uniqueInstance == null)
        {
            m_uniqueInstance = new GlobalInitialize();
            InitGlobalInitialize();
        }
    }

    static void InitGlobalInitialize()
    {
        // Resources are reloaded before any table is read.
        ResourceManager.Instance.AllReload();


        //ゲームに使う各テーブルを初期化
        TextAsset data = Resources.Load("xml/itemtable") as TextAsset;
        // Resources.Load returns null for a missing asset, and the as-cast gives null for a
        // non-text asset; either case makes the next line throw.
        TextAsset key = Resources.Load("xml/key/itemtable") as TextAsset;

        InitializeTable<ItemTable>(key.bytes, data.bytes);


        data = Resources.Load("xml/stageleveltable") as TextAsset;
        key = Resources.Load("xml/key/stageleveltable") as TextAsset;
        InitializeTable<StageLevelTable>(key.bytes, data.bytes);

        data = Resources.Load("xml/monstertable") as TextAsset;
        key = Resources.Load("xml/key/monstertable") as TextAsset;
        InitializeTable<MonsterTable>(key.bytes, data.bytes);

        data = Resources.Load("xml/messageboxtable") as TextAsset;
        key = Resources.Load("xml/key/messageboxtable") as TextAsset;
        InitializeTable<MessageBoxTable>(key.bytes, data.bytes);
    }
    public static void InitializeTable<T>(byte[] key, byte[] data)
    {
        // テーブル復号
        MemoryStream keyStream = new MemoryStream(key);
        MemoryStream binaryTable = new MemoryStream(data);

        // Each Guid gives 16 bytes through ToByteArray, which are passed as the cipher key and IV.
        Guid mainKey = new Guid(Security.DefaultKey);
        Guid mainIV = new Guid(Security.DefaultIV);

        StreamReader keyReader = DataSecurity.Stream.CreateCryptoStreamReader(keyStream, mainKey.ToByteArray(), mainIV.ToByteArray());
        String keyString = keyReader.ReadToEnd();
        keyReader.Close();

        // The decrypted key text must hold at least 64 characters: two 32-hex-digit Guid strings,
        // key first and then IV. Shorter or non-hex text throws here.
        Guid key2 = new Guid(keyString.Substring(0, 32));
        Guid iv2 = new Guid(keyString.Substring(32, 32));

        StreamReader reader = DataSecurity.Stream.CreateCryptoStreamReader(binaryTable, key2.ToByteArray(), iv2.ToByteArray());


        XmlSerializer serializer = new XmlSerializer(typeof(T));
        // Deserialize reads the whole decrypted stream as an instance of T.
        serializer.Deserialize(reader);
    }
}
