/*
 * Accumulates play statistics into the shared GameData.statistics array through static callbacks
 * that need no instance; each callback adds into its own fixed index, so callers pass increments,
 * not running totals.
 */
using UnityEngine;

/// <summary>
/// 历史记录和数据统计
/// </summary>
public class StatisticsSystem {
    public StatisticsSystem() {
    }

    /// <summary>
    /// 统计：飞行距离（m）
    /// </summary>
    public static void onDistanceUpdate(float deltaDistance) {
        GameData.statistics[0] += deltaDistance;
    }

    /// <summary>
    /// 统计：游玩时间 （s）
    /// </summary>
    public static void onPlayTimeUpdate(float deltaTime) {
        GameData.statistics[1] += deltaTime;
    }

    /// <summary>
    /// 统计：使用道具的数量
    /// </summary>
    public static void onUseItem(GameProp.Type itemType) {
        // Only Hide and Reset are counted, in slots 2 and 3; other item types change nothing.
        if (itemType == GameProp.Type.Hide) {
            GameData.statistics[2]++;
        }
        else if (itemType == GameProp.Type.Reset) {
            GameData.statistics[3]++;
        }
    }

    /// <summary>
    /// 统计：总共消耗的金币数量
    /// </summary>
    public static void onUseGold(int count) {
        GameData.statistics[4] += count;
    }

}
