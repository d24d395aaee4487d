// Stand-in for the Android billing SDK class pay.unity.UnityPayNovAccent: charges nothing, prints one line of each
// charge, keeps it in Charges, and answers "status,payId,productId" to handleResult of the handle object.
// It answers unpaid (status 0); only a test's own call sets Paid.
using System;
using System.Collections.Generic;
using com.unity3d.player;

namespace pay.unity
{
    public static class UnityPayNovAccent
    {
        public static object activity;
        public static string handleName;
        public static bool Paid;
        public static readonly List<string> Charges = new List<string>();

        public static void onCreate(object activity) { UnityPayNovAccent.activity = activity; }

        public static void setHandleName(string name) { handleName = name; }

        public static void doCharge(int payId) { Charge("doCharge", payId, ""); }

        public static void doCharge(int payId, string productId) { Charge("doCharge", payId, productId); }

        public static void offerCharge(int payId, string productId) { Charge("offerCharge", payId, productId); }

        static void Charge(string how, int payId, string productId)
        {
            string charge = (how + " " + payId + " " + productId).TrimEnd();
            Charges.Add(charge);
            Console.WriteLine("[billing SDK] " + charge + (Paid ? ": paid" : ": unpaid"));
            UnityPlayer.UnitySendMessage(handleName, "handleResult", (Paid ? 1 : 0) + "," + payId + "," + productId);
        }
    }
}
