using UnityEngine;
public enum OperationalActivityStatus
{
    /// <summary>
    /// Continued is 0, so an unset status reads as in progress rather than as waiting to open.
    /// </summary>
    Continued,  //进行中
    Expect,    //待开启
    Finish,    //已结束
}
