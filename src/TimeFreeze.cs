/*
 * An item whose use switches on GameManager's time freeze, and whose extra initialization sets
 * GameManager.FreezeTime to the item's own duration.
 */
using UnityEngine;

public class TimeFreeze : ItemBase
{
    #region 属性
    public float FreezeTime = 8.0f;
    #endregion
    #region 方法
    //道具功能
    public override void Function()
    {
        GameManager.instance.TimeFreeze = true;
        base.Function();
    }
    //更多初始化
    public override void ExtraInitial()
    {
        GameManager.instance.FreezeTime = FreezeTime;
    }

    #endregion
}
