// Stand-in for the VELMENEX app API: it says which agreement page would open.
using UnityEngine;

namespace VELMENEX.APP
{
    public static class Api
    {
        public static void UserAgreement() => Engine.Show("[api] the user agreement page would open");

        public static void PrivacyPolicy() => Engine.Show("[api] the privacy policy page would open");
    }
}
