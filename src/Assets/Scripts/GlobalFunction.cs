/*
 * Lazily created shared helpers. They give a full-circle angle between two vectors, format the
 * clock text used by the game modes, pick one of the three play scenes at random, and hold the
 * reward coin count.
 */
using UnityEngine;

public class GlobalFunction
{
    public static GlobalFunction m_globalFunction = null;

    public static GlobalFunction Instance
    {
        get
        {
            if (m_globalFunction == null)
            {
                m_globalFunction = new GlobalFunction();
            }

            return m_globalFunction;
        }
    }

    /// <summary>
    /// Turns the 0 to 180 result of Vector3.Angle into 0 to 360 using the turn direction around up.
    /// With rhs forward and lhs right the cross product points up and the result is 90; with lhs
    /// left it points down, giving 360 - 90 = 270.
    /// </summary>
    public float ContAngle(Vector3 rhs, Vector3 lhs)
    {
        float retValue = Vector3.Angle(rhs, lhs);

        if (AngleDir(rhs, lhs, Vector3.up) == -1)
        {
            retValue = 360.0f - retValue;

            if (retValue >= 360.0f)
            {
                retValue -= 360.0f;
            }

            return retValue;
        }

        return retValue;
    }

    public int AngleDir(Vector3 rhs, Vector3 lhs, Vector3 up)
    {
        // The sign of the cross product's projection on up tells which side lhs lies on; parallel
        // vectors give 0 and keep the plain angle.
        Vector3 axis = Vector3.Cross(rhs, lhs);       
        float dir = Vector3.Dot(axis, up);

        if (dir > 0.0f)
        {
            return 1;
        }
        else if (dir < 0.0f)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public string UpdateSecond(float time)
    {
        string firSecond = string.Empty;
        string secSecond = string.Empty;

        // 125.7 seconds gives minute 2 and second 5, formatted as 02:05; minutes of 100 or more
        // just print more digits.
        int minute = GetMinute(time);
        int second = GetSecond(time);

        if (10 > minute)
        {
            firSecond = string.Format("0{0}",minute);
        }
        else
        {
            firSecond = minute.ToString();
        }

        if (10 > second)
        {
            secSecond = string.Format("0{0}",second);
        }
        else
        {
            secSecond = second.ToString();
        }

        // (分):(秒)
        return string.Format("{0}:{1}", firSecond, secSecond);
    }

    public string UpdateMilliSecond(float time)
    {
        // This is a single tenths digit: 125.7 becomes .7.
        int milliSecond = GetMilliSecond(time);

        if (0 > milliSecond)
        {
            milliSecond = 0;
        }

        return string.Format(".{0}", milliSecond);
    }

    /// <summary>
    /// Combines both formats, so 125.7 becomes 02:05.7.
    /// </summary>
    public string UpdateTime(float time)
    {
        string firSecond = string.Empty;
        string secSecond = string.Empty;
        int minute = GetMinute(time);
        int second = GetSecond(time);
        int milliSecond = GetMilliSecond(time);

        if (10 > minute)
        {
            firSecond = string.Format("0{0}", minute);
        }
        else
        {
            firSecond = minute.ToString();
        }

        if (10 > second)
        {
            secSecond = string.Format("0{0}", second);
        }
        else
        {
            secSecond = second.ToString();
        }

        // (分):(秒).(ミリ秒)
        return string.Format("{0}:{1}.{2}", firSecond, secSecond, milliSecond);
    }

    private int GetMinute(float time)
    {
        // The cast binds before the division, so this is integer division on whole seconds.
        return (int)time / 60;
    }

    private int GetSecond(float time)
    {
        return (int)time % 60;
    }

    private int GetMilliSecond(float time)
    {
        // The fraction of a second times 10, truncated, which gives 0 to 9 for positive times.
        return (int)((time - (int)time) * 10);
    }

    public string GetRandomPlayerScene()
    {
        // The int overload of Random.Range excludes the maximum, so this yields 0, 1 or 2.
        int scene = UnityEngine.Random.Range(0,3);

        switch (scene)
        {
            case 0:
                return Constant.GamePlay1;
            case 1 :
                return Constant.GamePlay2;
            case 2 :
                return Constant.GamePlay3;
            default :
                return Constant.GamePlay1;
        }
    }

    private int m_rewardCoinCount;
    public int RewardCoinCnt
    {
        get
        {
            return m_rewardCoinCount;
        }
        set
        {
            m_rewardCoinCount = value;
        }
    }
};
