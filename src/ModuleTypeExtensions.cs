/*
 * Gives eMYMODULETYPE values a display name and a display color by using the enum's integer value
 * as an index into fixed arrays. It also checks whether an integer is a defined enum value, which
 * can be done before casting.
 */
using System;
using UnityEngine;

/// <summary>
/// 模块类型枚举类的扩展方法
/// </summary>
public static class ModuleTypeExtensions
{
    /// <summary>
    /// 判断给定枚举是否有定义
    /// </summary>
    public static bool IsDefined(int n)
    {
        return Enum.IsDefined(typeof(eMYMODULETYPE), n);
    }

    /// <summary>
    /// 获取枚举类名称
    /// </summary>
    public static string TypeName(this eMYMODULETYPE self)
    {
        string[] strs = { 
            "Default",
            "Original",
            "NEW",
            "Clone"
        };
        // Array order must match the enum's integer values; any value outside 0–3 throws
        // IndexOutOfRangeException.
        return strs[(int)self];
    }

    /// <summary>
    /// 获取枚举类颜色
    /// </summary>
    public static Color TypeColor(this eMYMODULETYPE self)
    {
        Color o = SingletonMonoBehaviour<ColorManager>.Instance.ToRGB(0xFF4076FFu);
        Color y = SingletonMonoBehaviour<ColorManager>.Instance.ToRGB(0x93A0ACFFu);
        Color g = SingletonMonoBehaviour<ColorManager>.Instance.ToRGB(0x61CD5CFFu);

        Color[] colors =
        {
            Color.yellow,
            y,
            o,
            g
        };
        // Indexed like TypeName, so a value of 2 returns o.
        return colors[(int)self];
    }
}
