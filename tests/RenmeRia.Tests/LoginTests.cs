using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using AddinExpress.MSO;
using Xunit;

namespace RenmeRia.Tests
{
    public class LoginTests
    {
        public LoginTests()
        {
            Host.Reset();
        }

        /// <summary>
        /// Returns the window either way: the caller tells a successful login (IsDisposed) from a
        /// refused one.
        /// </summary>
        private static Settings TryLogin(string username, string password)
        {
            Settings settings = new Settings();
            settings.Show();
            Host.Field<TextBox>(settings, "usernameField").Text = username;
            Host.Field<TextBox>(settings, "passwordField").Text = password;
            Button login = Host.Field<Button>(settings, "loginBtn");
            login.PerformClick();
            Host.WaitFor(() => settings.IsDisposed || login.Enabled);
            return settings;
        }

        [Fact]
        public void LoginStoresTheTokenAndLogoutClearsIt()
        {
            Host.Run(() =>
            {
                // "demo" is a free user, so premium is stored as "0".
                Assert.True(TryLogin("demo", "demo123").IsDisposed);
                BVRegistry reg = new BVRegistry();
                Assert.NotEqual("", reg.getValue("token"));
                Assert.Equal("demo", reg.getValue("username"));
                // The password is kept only encrypted for this user.
                Assert.Equal("demo123", Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(reg.getValue("password")), null, DataProtectionScope.CurrentUser)));
                Assert.Equal("0", reg.getValue("premium"));
                // Logout is enabled both on the ribbon and on the command bar.
                Assert.True(Host.Field<ADXRibbonButton>(Host.Addin, "bvRibbonBtn_logout").Enabled);
                Assert.True(Host.Field<ADXCommandBarButton>(Host.Addin, "bvCmdBarBtn_LogoutBtn").Enabled);

                // Host's timer closes the confirmation box and records its caption "Logged Out".
                Assert.True(ADXExcelHost.Click("Logout", true));
                Assert.Equal("", reg.getValue("token"));
                Assert.False(Host.Field<ADXRibbonButton>(Host.Addin, "bvRibbonBtn_logout").Enabled);
                Assert.Contains("Logged Out", Host.Messages);
            });
        }

        [Fact]
        public void RefusedOrUnreachableLoginIsReported()
        {
            Host.Run(() =>
            {
                // A stale token is set first, to show that a refused login clears it.
                new BVRegistry().setValue("token", "old", "");
                // The service answers a wrong password with an empty access_token.
                Settings settings = TryLogin("demo", "wrong");
                Assert.StartsWith("Your username or password is incorrect", Host.Field<Label>(settings, "statusLbl").Text);
                Assert.Equal("", new BVRegistry().getValue("token"));

                // The service is stopped, so the next login cannot connect.
                Host.Service.Stop();
                try
                {
                    settings = TryLogin("demo", "demo123");
                    // After a connection failure the window stays open and its fields are usable
                    // again.
                    Assert.False(settings.IsDisposed);
                    Assert.Equal("There was an error connecting to RenmeRia", Host.Field<Label>(settings, "statusLbl").Text);
                    Assert.True(Host.Field<TextBox>(settings, "usernameField").Enabled);
                }
                finally
                {
                    // Restarted in finally so later tests still have a service; the tokens it knew
                    // are gone.
                    Host.StartService(Host.DataDir);
                }
            });
        }

        [Fact]
        public void ForgotPasswordTellsKnownFromUnknownUsers()
        {
            Host.Run(() =>
            {
                Settings settings = new Settings();
                settings.Show();
                // Invokes the private link handler directly, with a null sender and null
                // arguments.
                Host.Call(settings, "forgotPwLink_LinkClicked", null, null);
                ForgotPw forgot = Host.Shown<ForgotPw>();
                Assert.NotNull(forgot);
                Button reset = Host.Field<Button>(forgot, "resetBtn");
                Label status = Host.Field<Label>(forgot, "statusLbl");

                // The service answers "sent" for a known name and "unknown" for one it does not
                // have.
                Host.Field<TextBox>(forgot, "usernameTxt").Text = "demo";
                reset.PerformClick();
                Host.WaitFor(() => reset.Enabled);
                Assert.StartsWith("A password reset e-mail was sent", status.Text);

                Host.Field<TextBox>(forgot, "usernameTxt").Text = "nobody";
                reset.PerformClick();
                Host.WaitFor(() => reset.Enabled);
                Assert.StartsWith("There is no RenmeRia user", status.Text);
            });
        }
    }
}
