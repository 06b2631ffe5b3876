// Stand-in for the TJ ad, analytics and config SDK: it shows no ad and sends nothing, it prints
// what a player would see. A reward ad counts as watched at once.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TJ.DevKit
{
    public enum EventType
    {
        发放奖励,
    }
}

public static class TJAds
{
    public enum Place
    {
        banner,
    }

    public class Param
    {
        public Place place;
        public Dictionary<TJ.DevKit.EventType, Action> cbi = new Dictionary<TJ.DevKit.EventType, Action>();
    }

    public static void ShowNormal() => Engine.Show("[ads] interstitial shown");

    public static void ShowBanner(Param param) => Engine.Show($"[ads] {param.place} shown");

    public static void RemoveBanner() => Engine.Show("[ads] banner removed");

    public static void ShowReward(Param param = null)
    {
        Engine.Show("[ads] reward ad watched");
        if (param != null && param.cbi.TryGetValue(TJ.DevKit.EventType.发放奖励, out var reward))
            reward();
    }
}

public static class TJGsa
{
    public class Param
    {
        public string id;
        public Dictionary<string, string> dic;
    }

    public static void Event(Param param) =>
        Engine.Show($"[analytics] {param.id}" + (param.dic == null ? "" : " " + string.Join(", ", param.dic.Select(p => p.Key + "=" + p.Value))));
}

public static class TJCfg
{
    public static bool adOpen = true;
}

public static class TJApp
{
    public static string channel = "";
}
