/*
 * Serializable wrapper holding a nested TimeZone record in its time_zone field.
 */
using System;

[Serializable]
public class TimeApi
{
    public TimeZone time_zone;
}
