/*
 * Holds shared string constants: scene names, the three play scene names that
 * GlobalFunction.GetRandomPlayerScene chooses from, in-app purchase identifiers for four coin
 * packs, and a test purchase identifier.
 */
using UnityEngine;

public class Constant
{

    //シーン名
    public const string None = "None";
    public const string GameLogo = "GameLogo";
    public const string GameTitle = "GameTitle";
    public const string GameMenu = "GameMenu";
    public const string GameStage = "GameStage";
    public const string GameOption = "GameOption";
    public const string GameInventory = "GameInventory";
    public const string GameZoom = "GameZoom";
    public const string GameCredits = "GameCredits";
    public const string GameModeSelect = "GameModeSelect";
    public const string GameRewardScene = "GameRewardScene";
    public const string GameStoryScene = "GameStoryScene";
    public const string GameCashShop = "GameCashShop";


    /// <summary>
    /// These three are the only values GetRandomPlayerScene returns.
    /// </summary>
    public const string GamePlay1 = "GamePlay1";
    public const string GamePlay2 = "GamePlay2";
    public const string GamePlay3 = "GamePlay3";

    public const string item_30coin = "zombiesloli.30coin";
    public const string item_70coin = "zombiesloli.70coin";
    public const string item_110coin = "zombiesloli.110coin";
    public const string item_150coin = "zombiesloli.150coin";


    public const string InAppTestItem = "android.test.purchased";
}
