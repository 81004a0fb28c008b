/*
 * Plain data holder for a named timer: start time, end time and a running flag.
 * TimeManager.CreateTimer picks the theme or ball timer by Name and uses end minus start as the
 * duration.
 */
using System;
using UnityEngine;

public class TimeItem{
    /// <summary>
    /// 开始时间
    /// </summary>
    private DateTime _startDateTime;

    /// <summary>
    /// 结束时间
    /// </summary>
    private DateTime _targetCoinDateTime;

    /// <summary>
    /// 计时器是否启动
    /// </summary>
    private bool _isTimer;

    /// <summary>
    /// 定时器名称
    /// </summary>
    private string _name;

    public DateTime StartDateTime
    {
        get { return _startDateTime; }
        set { _startDateTime = value; }
    }

    /// <summary>
    /// CreateTimer persists this end time, so a restarted game can resume the countdown.
    /// </summary>
    public DateTime TargetCoinDateTime
    {
        get { return _targetCoinDateTime; }
        set { _targetCoinDateTime = value; }
    }

    public string Name {
        get { return _name; }
        set { _name = value; }
    }

    public bool IsTimer
    {
        get { return _isTimer; }
        set { _isTimer = value; }
    }
}
