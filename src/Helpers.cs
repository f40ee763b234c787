using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Small shared helpers: parenting views, time texts and parsing socket payloads.
/// </summary>
public static class Helpers
{
    /// <summary>
    /// Puts child under parent. The flags reset the child's local position, rotation and scale
    /// (otherwise it keeps its place in the world), and give the child and all its descendants
    /// the parent's layer, so it is drawn by the parent's camera. Also usable as
    /// transform.SetParent(parent, true, true, true, false).
    /// </summary>
    public static void SetParent(this Transform child, Transform parent, bool resetPosition = true, bool resetRotation = true, bool resetScale = true, bool setLayer = false)
    {
        child.parent = parent;
        if (resetPosition)
            child.localPosition = Vector3.zero;
        if (resetRotation)
            child.localRotation = Quaternion.identity;
        if (resetScale)
            child.localScale = Vector3.one;
        if (setLayer)
            SetLayer(child, parent.gameObject.layer);
    }

    static void SetLayer(Transform t, int layer)
    {
        t.gameObject.layer = layer;
        foreach (Transform c in t)
            SetLayer(c, layer);
    }

    /// <summary>
    /// Remaining time from minutes as "hh:mm:ss", with the days in front ("2d 03:04:05") from one
    /// day on. Partial seconds round up; an overdue (negative) time shows as zero.
    /// </summary>
    public static string FormatTime(double minutes)
    {
        var t = TimeSpan.FromSeconds(Math.Max(0d, Math.Ceiling(minutes * 60d)));
        if (t.Days > 0)
            return string.Format("{0}d {1:00}:{2:00}:{3:00}", t.Days, t.Hours, t.Minutes, t.Seconds);
        return string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
    }

    /// <summary>
    /// How long ago, in the same localized texts as FriendService.GetLastOnlineTime: whole minutes
    /// up to an hour, then whole hours up to a day, then whole days.
    /// </summary>
    public static string TimeElapse(TimeSpan elapsed)
    {
        if (elapsed.TotalHours > 24)
            return string.Format(Language.Get("Day ago"), (int)elapsed.TotalDays);
        if (elapsed.TotalMinutes > 60)
            return string.Format(Language.Get("Hr ago"), (int)elapsed.TotalHours);
        return string.Format(Language.Get("Min ago"), (int)elapsed.TotalMinutes);
    }

    /// <summary>
    /// A rank as an English ordinal: 1st, 2nd, 3rd, 4th, 11th, 12th, 13th, 21st, ... Also usable as
    /// rank.AddOrdinal().
    /// </summary>
    public static string AddOrdinal(this int num)
    {
        switch (num % 100)
        {
            case 11:
            case 12:
            case 13:
                return num + "th";
        }
        switch (num % 10)
        {
            case 1:
                return num + "st";
            case 2:
                return num + "nd";
            case 3:
                return num + "rd";
            default:
                return num + "th";
        }
    }

    /// <summary>
    /// True when the text holds a character outside the ANSI range, such as CJK letters.
    /// </summary>
    public static bool ContainsUnicodeCharacter(string input)
    {
        const int MaxAnsiCode = 255;
        return input.Any(c => c > MaxAnsiCode);
    }

    /// <summary>
    /// Heading of a direction in degrees, clockwise from +y: (0,1) is 0, (1,0) is 90, (-1,0) is -90.
    /// </summary>
    public static float Vector2Angle(Vector2 dir)
    {
        return (float)(Math.Atan2(dir.x, dir.y) * 180d / Math.PI);
    }

    /// <summary>
    /// Splits a socket payload into its top-level JSON objects. The payload may hold one object,
    /// several written one after another, or an array of them; commas, brackets and white space
    /// between objects are skipped, and braces inside strings do not count.
    /// </summary>
    public static List<string> GetJsonItems(string json)
    {
        var items = new List<string>();
        int depth = 0;
        int start = -1;
        bool inString = false;
        for (int i = 0; i < json.Length; i++)
        {
            char c = json[i];
            if (inString)
            {
                if (c == '\\')
                    i++;
                else if (c == '"')
                    inString = false;
                continue;
            }
            if (c == '"')
            {
                inString = true;
            }
            else if (c == '{')
            {
                if (depth == 0)
                    start = i;
                depth++;
            }
            else if (c == '}')
            {
                depth--;
                if (depth == 0)
                    items.Add(json.Substring(start, i - start + 1));
            }
        }
        return items;
    }
}
