/*
 * Runs as a persistent game object that owns the saved player data and the in-app purchase flow.
 * Awake loads the save file from a per-platform path and seeds the sound, music and vibration
 * preferences. Most properties read or write the cached user data, but only some of them save at
 * once. A purchase starts in RequestCashItem, which marks it pending on disk; OnBuyCashItem or
 * OnFailedToBuyItem then clears the mark. On Android, Start credits a purchase left pending in a
 * side file. The current scene, set through CurrentScene, receives purchase results and message
 * box redraws.
 */
using Shared;
using Shared.Table;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class Main : MonoBehaviour
{
    /// <summary>
    /// File name joined to the per-platform directory returned by GetSaveFilename.
    /// </summary>
    private const string savefilename = "data.bin";

    private string m_currentSceneName = string.Empty;
    /// <summary>
    /// Name of the scene that was current before the last CurrentScene assignment; PrevSceneName
    /// can also overwrite it directly.
    /// </summary>
    private string m_prevSceneName = string.Empty;

    /// <summary>
    /// Cached in Awake after the save file is loaded, and null until then; every user-data property
    /// below goes through it, so none of them may be used before Awake.
    /// </summary>
    private UserData userData;

    private Scene m_currentScene;

    /// <summary>
    /// True while a store purchase is outstanding; RequestCashItem sets it and either purchase
    /// callback clears it.
    /// </summary>
    private bool m_isSendBuyMessage;

    /// <summary>
    /// Guards SetChangeScene: once set, further scene loads are ignored until something sets
    /// IsChangeScene back to false.
    /// </summary>
    private bool m_isChangeScene;

    /// <summary>
    /// Slot tab, play mode and difficulty live only in memory, not in the saved user data, so they
    /// return to these defaults on each launch.
    /// </summary>
    private ItemType m_SlotTab = ItemType.Accessory;

    private GamePlayMode m_playMode = GamePlayMode.Basic;

    private GameDifficult m_playDifficult = GameDifficult.Easy;

    /// <summary>
    /// Product id of the most recent RequestCashItem call.
    /// </summary>
    private string m_selectItemName = string.Empty;

    #region public method
    public Scene CurrentScene
    {
        get { return m_currentScene; }
        // The previous name is captured before the new scene replaces it, so after moving from
        // scene A to scene B, PrevSceneName is A and the current name is B.
        set
        {
            m_prevSceneName = m_currentSceneName;
            m_currentScene = value;
            m_currentSceneName = m_currentScene.name;
        }
    }

    public string PrevSceneName
    {
        get { return m_prevSceneName; }
        set { m_prevSceneName = value; }
    }

    public bool IsSendBuyMessage
    {
        get { return m_isSendBuyMessage; }
        set { m_isSendBuyMessage = value; }
    }

    public int UserCoin
    {
        get { return userData.Coin; }
        // Changes only the in-memory coins; a later SaveUserData call is needed to keep them,
        // which BuyCashItem makes after crediting.
        set { userData.Coin = value; }
    }

    public List<ItemElement> EquipItemList
    {
        get { return userData.EquipItemInfo; }
        // Replacing the list saves at once; editing the returned list in place does not.
        set
        {
            userData.EquipItemInfo = value;
            SaveUserData();
        }
    }

    public List<int> InventoryItemList
    {
        get { return userData.InventoryItemList; }
    }

    public ItemType SlotTab
    {
        get { return m_SlotTab; }
        set { m_SlotTab = value; }
    }

    public GamePlayMode PlayMode
    {
        get { return m_playMode; }
        set { m_playMode = value; }
    }

    public GameDifficult PlayDifficult
    {
        get { return m_playDifficult; }
        set { m_playDifficult = value; }
    }

    public float BestTime
    {
        get { return userData.BestTime; }
        set
        {
            userData.BestTime = value;
            SaveUserData();
        }
    }

    public bool IsStoryScene
    {
        get { return userData.IsStoryScene; }
        // Like UserCoin, the story, tutorial and tutorial-coin flags are not saved by their
        // setters, unlike BestTime and IsPet.
        set { userData.IsStoryScene = value; }
    }

    public bool IsTutorial
    {
        get { return userData.IsTutorial; }
        set { userData.IsTutorial = value; }
    }

    public bool IsTutorialCoin
    {
        get { return userData.IsTutorialCoin; }
        set { userData.IsTutorialCoin = value; }
    }

    public bool IsPet
    {
        get { return userData.IsPet; }
        set
        {
            userData.IsPet = value;
            SaveUserData();
        }
    }
    
    /// <summary>
    /// Write-only; setting it to false re-enables SetChangeScene after a scene load.
    /// </summary>
    public bool IsChangeScene
    {
        set { m_isChangeScene = value; }
    }
    #endregion

    private void Awake()
    {
        // With fixedDeltaTime at 0.1, the fixed-step update runs ten times per simulated second.
        Application.targetFrameRate = 60;
        Time.fixedDeltaTime = 0.1f;

        // Keeps this object and its state alive across scene loads.
        DontDestroyOnLoad(gameObject);

        GlobalInitialize.Instance.Create();

        LoadUserData();
        userData = UserData.Instance;

        // First launch only: each toggle defaults to 1, and SoundManager treats 0 as off for Sound
        // and BGM.
        if (false == PlayerPrefs.HasKey("BGM"))
        {
            PlayerPrefs.SetInt("BGM", 1);
        }

        if (false == PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }

        if (false == PlayerPrefs.HasKey("Vibration"))
        {
            PlayerPrefs.SetInt("Vibration", 1);
        }
    }

    private void Start()
    {
        // A purchase marked pending in an earlier run is recovered here. The flag is cleared and
        // saved before the side file is read, so the recovery is attempted once per request.
        if (Application.platform == RuntimePlatform.Android && userData.IsRequestCashItem == true)
        {
            userData.IsRequestCashItem = false;
            SaveUserData();
            LoadInAppItem();
        }
    }

    public void SetChangeScene(string sceneName)
    {
        if (true == m_isChangeScene) 
        {
            return;
        }

        m_isChangeScene = true;

        Application.LoadLevel(sceneName);
    }

    #region About save user data
    /// <summary>
    /// Resolves data.bin under the platform directory and hands the path to UserDataSaver.
    /// </summary>
    public void LoadUserData()
    {
        string path = GetSaveFilename(savefilename);

        UserDataSaver.LoadSaveData(path);
    }

    public void SaveUserData()
    {
        UserDataSaver.Save();
    }

    /// <summary>
    /// Clears the user data and writes the cleared state to disk straight away.
    /// </summary>
    public void ResetUserData()
    {
        userData.ClearUserData();
        SaveUserData();
    }
    #endregion

    #region About item data
    public void AddItem(int index)
    {
        // Inventory keeps item indexes unique, so a repeated index is ignored; the change is not
        // saved here.
        if (true == userData.InventoryItemList.Contains(index))
        {
            return;
        }

        userData.InventoryItemList.Add(index);
    }
    #endregion


    #region About bill SDK
    /// <summary>
    /// The pending flag is saved before any store opens, so if the app ends before a result
    /// arrives, Start on Android can still credit the purchase.
    /// </summary>
    public void RequestCashItem(string name)
    {
        m_selectItemName = name;
        userData.IsRequestCashItem = true;
        SaveUserData();
        m_isSendBuyMessage = true;

        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                {
                    NativeToolkitBinding.openMarket();
                    NativeToolkitBinding.purchaseItem(m_selectItemName, 1);
                    break;
                }
            case RuntimePlatform.Android:
                {
                    InAppBilling.OpenMarket(m_selectItemName);
                    break;
                }
            // Platforms without a store credit the item at once through the same success path,
            // clearing the pending mark without any store call.
            default:
                {
                    m_isSendBuyMessage = false;
                    OnBuyCashItem(m_selectItemName);
                    break;
                }
        }
    }

    /// <summary>
    /// Success callback: credits the coins, closes the platform store view, then tells the current
    /// scene, so CurrentScene must have been set before this runs.
    /// </summary>
    public void OnBuyCashItem(string itemName)
    {
        m_isSendBuyMessage = false;

        // set Coin value
        BuyCashItem(itemName);

        // close window
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                {
                    NativeToolkitBinding.closeMarket();
                    break;
                }
            case RuntimePlatform.Android:
                {
                    InAppBilling.CloseMarket();
                    break;
                }
        }

        m_currentScene.OnBuyCashItem(itemName);
        System.GC.Collect();
    }

    /// <summary>
    /// Failure callback: the scene is told first, then the pending mark is cleared and saved so
    /// that Start will not try to recover the purchase.
    /// </summary>
    public void OnFailedToBuyItem(string errorCode)
    {
        m_isSendBuyMessage = false;
        m_currentScene.OnFailedToBuyItem();

        userData.IsRequestCashItem = false;
        SaveUserData();

        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                {
                    NativeToolkitBinding.closeMarket();
                    break;
                }
            case RuntimePlatform.Android:
                {
                    InAppBilling.CloseMarket();
                    break;
                }
        }

        System.GC.Collect();
    }

    public void OnRequestItemID(string itemID) 
    {
        PlayerPrefs.SetString("RequestItemID", itemID);
    }

    public void OnRefund(string name) { }
    #endregion

    #region public method

    /// <summary>
    /// Mobile builds use persistentDataPath; every other platform uses a Documents folder inside
    /// dataPath, created if missing. Example: dataPath C:/Game/Game_Data becomes C:/Game/Game_Data/
    /// once the slash is added. LastIndexOf finds that trailing slash and Substring drops it, so
    /// the result is C:/Game/Game_Data/Documents/data.bin.
    /// </summary>
    public static string GetSaveFilename(string filename)
    {
        string directoryName = string.Empty;

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                {
                    directoryName = Application.persistentDataPath + "/";
                    break;
                }

            case RuntimePlatform.IPhonePlayer:
                {
                    directoryName = Application.persistentDataPath + "/";
                    break;
                }

            case RuntimePlatform.WindowsPlayer:
                {
                    directoryName = Application.dataPath + "/";
                    directoryName = directoryName.Substring(0, directoryName.LastIndexOf("/")) + "/Documents/";
                    break;
                }

            case RuntimePlatform.WindowsEditor:
                {
                    directoryName = Application.dataPath + "/";
                    directoryName = directoryName.Substring(0, directoryName.LastIndexOf("/")) + "/Documents/";
                    break;
                }

            default:
                {
                    directoryName = Application.dataPath + "/";
                    directoryName = directoryName.Substring(0, directoryName.LastIndexOf("/")) + "/Documents/";
                    break;
                }
        }

        if (directoryName.Length != 0)
        {
            if (false == Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
        }

        string path = directoryName + filename;

        return path;
    }

    /// <summary>
    /// Resolves the same directory as GetSaveFilename, on any platform, for the appdata.txt side
    /// file that LoadInAppItem reads.
    /// </summary>
    public static string GetAndroidInAppDataFileName()
    {
        string directoryName = string.Empty;

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                {
                    directoryName = Application.persistentDataPath + "/";
                    break;
                }

            case RuntimePlatform.IPhonePlayer:
                {
                    directoryName = Application.persistentDataPath + "/";
                    break;
                }

            case RuntimePlatform.WindowsPlayer:
                {
                    directoryName = Application.dataPath + "/";
                    directoryName = directoryName.Substring(0, directoryName.LastIndexOf("/")) + "/Documents/";
                    break;
                }

            case RuntimePlatform.WindowsEditor:
                {
                    directoryName = Application.dataPath + "/";
                    directoryName = directoryName.Substring(0, directoryName.LastIndexOf("/")) + "/Documents/";
                    break;
                }

            default:
                {
                    directoryName = Application.dataPath + "/";
                    directoryName = directoryName.Substring(0, directoryName.LastIndexOf("/")) + "/Documents/";
                    break;
                }
        }

        if (directoryName.Length != 0)
        {
            if (false == Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }
        }

        string path = directoryName + "appdata.txt";

        return path;
    }
    #endregion

    #region Private method
    /// <summary>
    /// Each known product id adds its coin amount: the 70-coin id raises UserCoin by 70 and the
    /// test purchase id adds 15. An unknown or null id adds nothing but still clears the pending
    /// mark and saves.
    /// </summary>
    private void BuyCashItem(string itemName)
    {
        switch (itemName)
        {
            case "android.test.purchased":
                {
                    UserCoin += 15;
                    break;
                }
            case "zombiesloli.30coin":
                {
                    UserCoin += 30;
                    break;
                }
            case "zombiesloli.70coin":
                {
                    UserCoin += 70;
                    break;
                }
            case "zombiesloli.110coin":
                {
                    UserCoin += 110;
                    break;
                }
            case "zombiesloli.150coin":
                {
                    UserCoin += 150;
                    break;
                }
        }

        userData.IsRequestCashItem = false;
        SaveUserData();
    }

    private void Update()
    {
        // On Android the back button arrives as Escape, and pressing it opens the quit box.
        if (true == Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
            OpenMessageBoxQuit();
            return;
        }
    }

    private void OpenMessageBoxQuit()
    {
        // Game time stays frozen until Resume sets the time scale back to 1.
        Time.timeScale = 0f;

        // The quit box gets the actions Quit and Resume with this object as target, matching the
        // two private methods below.
        MessageBox.Instance.Send(MessageBox.GameQuit, gameObject);
    }

    private void Quit()
    {
        Application.Quit();
    }

    private void Resume()
    {
        // Destroying the quit box leaves nothing on screen, so a pause or fail box it replaced is
        // asked for again from the current scene.
        Time.timeScale = 1f;

        MessageBoxAdapter.Instance.DestroyMessageBox();

        if (GameState.Instance.CurrentState == GamePlayState.Pause)
        {
            m_currentScene.PauseMessageBox();
        }
        else if (GameState.Instance.CurrentState == GamePlayState.Fail)
        {
            m_currentScene.FailMessageBox();
        }
    }

    /// <summary>
    /// Credits the product id on the first line of the side file, then deletes the file so the same
    /// purchase is not credited twice; a missing file does nothing.
    /// </summary>
    private void LoadInAppItem()
    {
        if (false == File.Exists(GetAndroidInAppDataFileName()))
            return;

        FileStream infile = new FileStream(GetAndroidInAppDataFileName(), FileMode.Open);

        if (null == infile)
            return;

        StreamReader reader = new StreamReader(infile);

        if (null == reader)
            return;

        string itemName = reader.ReadLine();

        reader.Close();
        infile.Close();

        BuyCashItem(itemName);

        File.Delete(GetAndroidInAppDataFileName());
    }
    #endregion
}
