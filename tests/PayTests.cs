/*
 * Checks the billing path: Pay charges through UnityPayNovAccent, whose answer reaches the
 * AdPayCallback callbacks only when Host.Frame delivers it. UnityPayNovAccent.Paid picks that
 * answer, and Game.Launch resets it to unpaid, so tests that expect a payment set it first. The
 * three PAYID subscriptions are expected to report an end time instead of a grant.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using pay.unity;
using UnityEngine;
using Xunit;

public class PayTests
{
    const string Weekly = Adunion4Unity.PAYID_WEEKLY, Monthly = Adunion4Unity.PAYID_MONTHLY, Yearly = Adunion4Unity.PAYID_YEARLY;

    readonly Adunion4Unity ad = Game.Launch();

    [Fact]
    public void PayChargesEachProductsIdAndAnUnpaidAnswerGrantsNothing()
    {
        // Eighteen ids in a fixed order: twelve currency packs, three packs, then the three
        // subscriptions.
        List<string> products = Enumerable.Range(1, 6).Select(n => "com.zalnoro.sniper3d.softcurrencypack" + n)
            .Concat(Enumerable.Range(1, 6).Select(n => "com.zalnoro.sniper3d.hardcurrencypack" + n))
            .Concat(new[] { "com.zalnoro.sniper3d.starterpack", "com.zalnoro.sniper3d.midgamepack", "com.zalnoro.sniper3d.endgamepack", Weekly, Monthly, Yearly })
            .ToList();
        // Every callback fails the test, as an unpaid answer must run none of them.
        AdPayCallback.Instance.SetCallback(paid => Assert.Fail("paid"));
        AdPayCallback.Instance.SetCallback1(() => Assert.Fail("granted"));
        AdPayCallback.Instance.SetCallback2((product, end) => Assert.Fail("subscribed"));
        products.ForEach(ad.Pay);
        ad.Pay(3);
        ad.Pay(4, "com.zalnoro.sniper3d.starterpack");
        Host.Frame(0);
        // Each product's payId is expected to be its index in the list; index 15, the weekly
        // subscription, goes through offerCharge.
        Assert.Equal(products.Select((product, id) => (id == 15 ? "offerCharge " : "doCharge ") + id + " " + product)
            .Append("doCharge 3").Append("doCharge 4 com.zalnoro.sniper3d.starterpack"), UnityPayNovAccent.Charges);
    }

    [Fact]
    public void PaidAnswerRunsTheCallbacksOnce()
    {
        UnityPayNovAccent.Paid = true;
        List<bool> paid = new List<bool>();
        int granted = 0;
        AdPayCallback.Instance.SetCallback(paid.Add);
        AdPayCallback.Instance.SetCallback1(() => granted++);
        ad.Pay("com.zalnoro.sniper3d.starterpack");
        ad.Pay("com.zalnoro.sniper3d.midgamepack");
        // Two paid answers arrive in one frame, yet each callback is expected to run once.
        Host.Frame(0);
        Assert.Equal(new[] { true }, paid);
        Assert.Equal(1, granted);
    }

    [Fact]
    public void PaidSubscriptionGetsItsEndAndNoGrant()
    {
        UnityPayNovAccent.Paid = true;
        Dictionary<string, DateTime> ends = new Dictionary<string, DateTime>();
        AdPayCallback.Instance.SetCallback1(() => Assert.Fail("granted"));
        AdPayCallback.Instance.SetCallback2((product, end) => ends[product] = end);
        ad.Pay(Weekly);
        ad.Pay(Monthly);
        ad.Pay(Yearly);
        Host.Frame(0);
        // Now is taken after the frame, so each end can only be at or before now plus its period;
        // the lower bound leaves a minute for the run.
        DateTime now = DateTime.UtcNow;
        Assert.InRange(ends[Weekly], now.AddDays(7).AddMinutes(-1), now.AddDays(7));
        Assert.InRange(ends[Monthly], now.AddMonths(1).AddMinutes(-1), now.AddMonths(1));
        Assert.InRange(ends[Yearly], now.AddYears(1).AddMinutes(-1), now.AddYears(1));
    }

    [Fact]
    public void CheckSubscriptionHandsTheActionTheProductAndEnd()
    {
        UnityPayNovAccent.Paid = true;
        string checkedProduct = null;
        DateTime checkedEnd = default;
        ad.CheckSubscription(Monthly, (product, end) => { checkedProduct = product; checkedEnd = end; });
        ad.Pay(Monthly);
        Host.Frame(0);
        Assert.Equal(Monthly, checkedProduct);
        // 27 days is under the shortest month, so this holds for a monthly end but not for a
        // weekly one.
        Assert.True(checkedEnd > DateTime.UtcNow.AddDays(27));
    }

    [Fact]
    public void PricesAndSubscriptions()
    {
        Assert.Equal("$114.99", ad.GetPrice("com.zalnoro.sniper3d.hardcurrencypack6"));
        Assert.Equal("$12.99", ad.GetPrice(Monthly));
        // An unknown product is expected to give an empty price.
        Assert.Equal("", ad.GetPrice("com.zalnoro.sniper3d.unknownpack"));
        Assert.All(new[] { Weekly, Monthly, Yearly }, product => Assert.True(ad.IsSubscriptionPay(product)));
        Assert.False(ad.IsSubscriptionPay("com.zalnoro.sniper3d.starterpack"));
    }

    [Fact]
    public void LogsTheirValues()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        AdPayCallback.Instance.LogBool(true);
        AdPayCallback.Instance.LogDataTime(new DateTime(2026, 12, 11));
        // The console is restored before asserting, and carriage returns are dropped so the text
        // matches either line ending.
        Console.SetOut(console);
        Assert.Equal("+++ LogBool: True\n+++ LogDataTime: " + new DateTime(2026, 12, 11) + "\n", output.ToString().Replace("\r", ""));
    }
}
