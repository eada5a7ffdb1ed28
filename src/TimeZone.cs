/*
 * Serializable record of two strings, current_time and code, nested inside TimeApi.
 */
using System;

[Serializable]
public class TimeZone
{
    public string current_time;

    public string code;
}
