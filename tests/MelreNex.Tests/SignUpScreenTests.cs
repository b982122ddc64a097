/*
 * Scripts the app's sign-up, region, demo terms, request-for-information and pairing screens with
 * phone commands. It then checks the dumped screen text and the requests a LocalServer received.
 * Output is split on the echo of each screen command, so every snapshot can be checked in order.
 * Tests that run twice on one data folder check what persists between starts.
 */
using System.Linq;
using Android.Runtime;
using Xunit;

namespace MelreNex.Tests
{
    /// <summary>
    /// The sign-up and pairing screens, run from the app's start as the host runs them.
    /// </summary>
    public class SignUpScreenTests
    {
        /// <summary>
        /// A successful activation body; the pairing test's depot returns it only for the right
        /// token.
        /// </summary>
        private const string Activation = "{\"orgName\":\"Acme Freight\",\"passphrase\":\"blue-truck\",\"modules\":[\"LOGBOOK\"]}";

        [Fact]
        public void TheDemoSignUpShowsTheFirstFieldInErrorThenGoesThroughTheRegionTheTermsAndTheWelcomeToTheMainScreen()
        {
            // Every path answers 200 with an id, so the demo sign-up request succeeds.
            using (var depot = new LocalServer { Answer = path => (200, "{\"id\":77}") }.Start())
            {
                // Next is tapped first with no field typed, then again without last_name, so the
                // first snapshot shows last_name in error and focused. The third Next, with every
                // field typed, opens the demo terms.
                var output = Phone.Run(null, depot.Url, "tap layoutregionselect", "tap item 0", "tap demoDriverSignUpNext",
                    "type first_name Dana", "type email dana@fleet.example", "tap demoDriverSignUpNext", "screen",
                    "type last_name Driver", "tap demoDriverSignUpNext", "screen", "tap demoDriverTermsAndConditionsAccept", "wait 1", "back", "screen",
                    "menu nav_terms_and_conditions", "screen");

                Assert.Contains("[dialog] Select your region |  (0: US Prod)", output);
                Assert.Contains("last_name_layout TextInputLayout error \"Enter your last name\"", output);
                Assert.Contains("last_name EditText \"\" hint \"Last name\" (focused)", output);
                // Carriage returns are stripped so the trailing newline matches whatever line
                // ending the output uses.
                Assert.Contains("DemoDriverTermsAndConditionsWebView BindableWebView page \"file:///android_asset/demodriver_termsconditions.html\"\n", output.Replace("\r", ""));
                Assert.Contains("[dialog] Welcome | You are signed up as a demo driver.", output);
                Assert.Contains("app_subtitle TextView \"Electronic logbook (demo)\"", output);
                Assert.Contains("terms_and_conditions_button_hider FrameLayout  (gone)", output);
                // The sign-up body must carry the typed first name.
                Assert.Contains("\"firstName\":\"Dana\"", depot.Requests.Single(r => r.Path == "demodriver/signup").Body);
            }
        }

        [Fact]
        public void ACancelledRegionDialogKeepsTheRegionAndCanBeOpenedAgain()
        {
            var output = Phone.Run(null, null, "tap layoutregionselect", "back", "tap layoutregionselect", "screen");

            // Split yields one more piece than there are matches, so 2 means the dialog opened
            // both times despite the back press.
            Assert.Equal(2, output.Split("[dialog] Select your region").Length - 1);
            // The last snapshot shows the region unchanged after the cancelled dialog.
            Assert.Contains("CurrentRegion TextView \"US Prod\"", output.Split("> screen").Last());
        }

        [Fact]
        public void CancellingTheDemoTermsGoesBackToTheSignUpOptionsWithNothingBehindThem()
        {
            var output = Phone.Run(null, null, "tap demoDriverSignUpNext", "type first_name Dana", "type last_name Driver",
                "type email dana@fleet.example", "tap demoDriverSignUpNext", "tap demoDriverTermsAndConditionsCancel", "screen", "back", "screen");

            // screens[1] follows the cancel, and screens[2] follows the back press, which leaves
            // no activity behind.
            var screens = output.Split("> screen");
            Assert.Contains("activity DriverSignUpOptionsView", screens[1]);
            Assert.Contains("activity (none)", screens[2]);
        }

        [Fact]
        public void ARequestForMoreInformationShowsItsMissingFieldsThenThatItWillBeSentLater()
        {
            // One folder serves both runs, so the request left unsent in the first run is still
            // there in the second.
            var folder = Phone.DemoDriverDataFolder();
            // Every path answers 503, so the request fails and the app shows the no-connection
            // dialog.
            using (var depot = new LocalServer { Answer = path => (503, "{}") }.Start())
            {
                var output = Phone.Run(folder, depot.Url, "menu nav_request_information", "tap demoDriverSignUpNext", "screen",
                    "type cell_number 555-0100", "type zip_code 97214", "tap demoDriverSignUpNext", "wait 1", "tap positive", "screen");

                Assert.Contains("first_name EditText \"Dana\"", output);
                Assert.Contains("cell_number_layout TextInputLayout error \"Enter your cell number\"", output);
                Assert.Contains("cell_number EditText \"\" hint \"Cell number\" (focused)", output);
                Assert.Contains("zip_code_layout TextInputLayout error \"Enter your ZIP code\"", output);
                Assert.Contains("[dialog] No connection | Your request will be sent once the device is online.", output);
                // After the dialog is confirmed, the app is back on MainActivity.
                Assert.Contains("activity MainActivity", output.Split("> screen").Last());

                // The depot answers again, and the device's network comes back: the request goes.
                depot.Answer = path => (200, "{\"id\":77}");
                // Dropping and then restoring the connection is what lets the queued request go to
                // the now-answering depot.
                Phone.Run(folder, depot.Url, () => { AndroidDevice.NetworkConnected = false; AndroidDevice.NetworkConnected = true; }, "wait 1");
                Assert.Contains("\"phone\":\"555-0100\"", depot.Requests.Last(r => r.Path == "demodriver/requestinformation").Body);
                            }
        }

        [Fact]
        public void PairingShowsAWrongTokenOnItsFieldAndARightOneGoesOnToTheMainScreenWhereTheNextStartOpensWithTheFleetsTerms()
        {
            // Declared before its Answer is set, so the lambda can read this depot's own recorded
            // requests.
            var depot = new LocalServer();
            // Only activation checks the token. The last request's Authorization header decides
            // between 201 with Activation and 401.
            depot.Answer = path => path != "device/activate" ? (200, "{}") : depot.Requests.Last().Authorization == "fleet-token-1" ? (201, Activation) : (401, "{}");
            using (depot.Start())
            {
                var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "melrenex-tests", System.Guid.NewGuid().ToString("N"));
                // Snapshot 1 is the terms page before agreeing, 2 the refused token, 3 the main
                // screen after the right token, and 4 the state after back, with no activity left.
                var output = Phone.Run(folder, depot.Url, "tap authenticate", "type AuthTokenEditText wrong-token", "tap SetupNextButton", "screen",
                    "tap AgreeButton", "wait 1", "screen", "type AuthTokenEditText fleet-token-1", "tap SetupNextButton", "tap AgreeButton", "wait 1", "screen", "back", "screen");
                // A second start on the same folder opens on the fleet's terms with the agree
                // button shown. The help page opened last hides that button.
                var restart = Phone.Run(folder, depot.Url, "screen", "menu nav_request_information", "menu nav_terms_and_conditions", "screen", "menu nav_help", "screen");

                var screens = output.Split("> screen");
                Assert.Contains("content_webview BindableWebView page \"file:///android_asset/termsna.html\"\n", screens[1].Replace("\r", ""));
                Assert.Contains("AuthTokenEditText EditText \"wrong-token\" error \"The device could not be paired (Unauthorized).\"", screens[2]);
                Assert.Contains("activity MainActivity", screens[3]);
                Assert.Contains("app_subtitle TextView \"Electronic logbook\"", screens[3]);
                Assert.Contains("activity (none)", screens[4]);
                Assert.Contains("app_subtitle TextView \"Electronic logbook\"", restart);
                Assert.Contains("fragment TermsAndConditionsView", restart);
                Assert.Contains("TermsAndConditionsWebView BindableWebView page \"file:///android_asset/termsna.html\"", restart);
                Assert.Contains("terms_and_conditions_button_hider FrameLayout\n  btnTermsAndConditionsUsAgree Button \"I agree\"\n", restart.Replace("\r", ""));
                Assert.Contains("fragment LogbookHelpView", restart.Split("> screen").Last());
                Assert.Contains("terms_and_conditions_button_hider FrameLayout  (gone)", restart.Split("> screen").Last());
            }
        }

        [Fact]
        public void FiveRefusedCodesLockThePairingSoTheSixthIsNotSentAndShowsTheMinutesLeft()
        {
            using (var depot = new LocalServer { Answer = path => (401, "{}") }.Start())
            {
                // Five rounds of Next, Agree and a wait, each sending one refused activation.
                // Repeat reuses the same array, which is only read.
                var attempts = Enumerable.Repeat(new[] { "tap SetupNextButton", "tap AgreeButton", "wait 1" }, 5).SelectMany(a => a);
                // The sixth Next is not followed by Agree; the assertions expect it to send
                // nothing and to show the lock dialog instead.
                var output = Phone.Run(null, depot.Url, new[] { "tap authenticate", "type AuthTokenEditText wrong-token" }.Concat(attempts).Append("tap SetupNextButton").ToArray());

                Assert.Equal(5, depot.Requests.Count(r => r.Path == "device/activate"));
                Assert.Contains("[dialog] Pairing locked | Too many codes were refused. Try again in 15 minutes.", output);
            }
        }
    }
}
