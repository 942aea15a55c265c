/*
 * Integer codes for game levels: Easy through Tutorial are 1 to 5, and Expert is set apart at 100.
 */
using UnityEngine;


public class GameLevel
{
    public const int Easy = 1;
    public const int Normal = 2;
    public const int Hard = 3;
    public const int Survival = 4;
    public const int Tutorial = 5;
    public const int Expert = 100;
}
