// Stand-in for the TapTap SDK: sign-in with a local account remembered in persistentDataPath,
// and the anti-addiction check, which passes for a signed-in account. Results arrive on the frame
// loop, as the SDK's callbacks do.
using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

namespace TapTap
{
    public static class TapLogin
    {
        private static string AccountFile => Path.Combine(Application.persistentDataPath, "taptap_account");

        /// <summary>The remembered account, or null when nobody is signed in.</summary>
        public static string CurrentAccount => File.Exists(AccountFile) ? File.ReadAllText(AccountFile) : null;

        public static async Task<string> Login()
        {
            await Task.Yield();
            string account = CurrentAccount ?? "tap-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(AccountFile, account);
            Debug.Log("taptap login: " + account);
            return account;
        }

        public static void Logout()
        {
            File.Delete(AccountFile);
            Debug.Log("taptap logout");
        }
    }

    public static class AntiAddiction
    {
        public static async Task<bool> Check(string account)
        {
            await Task.Yield();
            Debug.Log("anti-addiction check for " + account);
            return account != null && account == TapLogin.CurrentAccount;
        }
    }
}
