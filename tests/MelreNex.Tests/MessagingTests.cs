/*
 * Tests the messaging screens on a device paired with a fleet that has messaging enabled, against
 * a LocalServer from Depot. FleetDeviceDataFolder starts the app, processes the activation and
 * saves the driver; LogInAnn is passed to Phone.Run as an action, as is the lambda in the last
 * test. The tests cover a refresh with the receipt report, a quick-message reply, the
 * 500-character limit, and a message left pending for fifteen minutes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelreNex.Core.US.Managers;
using MelreNex.US.Association;
using MelreNex.US.Driver;
using MelreNex.US.Time;
using MvvmCross.Platform;
using Xunit;

namespace MelreNex.Tests
{
    public class MessagingTests
    {
        /// <summary>
        /// One message from the depot to driver 7, in CREATED status.
        /// </summary>
        private const string DepotMessage = "[{\"id\":1,\"driverId\":7,\"fromDepot\":true,\"fromAlias\":\"Depot\",\"text\":\"Load 42 is ready at bay 3\",\"status\":\"CREATED\"}]";

        /// <summary>
        /// A device paired with a fleet that has messaging, with its driver Ann (depot id 7).
        /// </summary>
        private static string FleetDeviceDataFolder()
        {
            InitializedApp.Start();
            Mvx.Resolve<IAssociationManager>().ProcessAssociation(new DeviceActivationModel { IsActive = true, IsMessagingEnabled = true, AuthenticationToken = "fleet-token-1", OrganisationName = "Prairie Freight" });
            Mvx.Resolve<IDriverManager>().SaveDriver(new DriverModel { DepotId = 7, FirstName = "Ann", LastName = "Lee", Alias = "ann" });
            return TestApp.DataFolder;
        }

        private static void LogInAnn()
        {
            Task.Run(() => Mvx.Resolve<IDriverManager>().DriverLoginAsync(7)).Wait();
        }

        private static LocalServer Depot(string messages)
        {
            // The "messages?" prefix is tested before the exact "messages", so list queries and
            // sends get different answers; the settings answer supplies one quick message.
            return new LocalServer
            {
                Answer = path => path.StartsWith("messages?") ? (200, messages)
                    : path == "messages" ? (200, "[{\"id\":2,\"success\":true}]")
                    : path == "device/settings" ? (200, "{\"quickMessages\":[{\"text\":\"On my way\"}]}")
                    : path == "messages/status" ? (200, "[]")
                    : (200, "{\"success\":true}")
            }.Start();
        }

        [Fact]
        public void ARefreshListsTheDepotsNewMessageAndTellsTheServerItWasReceived()
        {
            using (var server = Depot(DepotMessage))
            {
                // Opens messaging, pulls to refresh, then waits before the dump.
                var output = Phone.Run(FleetDeviceDataFolder(), server.Url, LogInAnn, "menu nav_messaging", "tap swiperefresh", "wait 2", "screen");

                Assert.Contains("fragment MessagingMainScreenFragment", output);
                Assert.Contains("MessageBodyTextview TextView \"Load 42 is ready at bay 3\"", output);
                Assert.Contains("MessageDetailsTextView TextView \"From Depot\"", output);
                // The empty-list text is there but gone.
                Assert.Contains("no_messages TextView \"No messages yet. Pull down to check for new ones.\" (gone)", output);
                // A PUT reports message 1 as Received.
                Assert.Contains(server.Requests, r => r.Method == "PUT" && r.Path == "messages/status" && r.Body.Contains("\"id\":1") && r.Body.Contains("\"Status\":\"Received\""));
            }
        }

        [Fact]
        public void AReplyWithAQuickMessageReachesTheServerWithTheOriginalsIdAndAlias()
        {
            using (var server = Depot(DepotMessage))
            {
                var output = Phone.Run(FleetDeviceDataFolder(), server.Url, LogInAnn, "menu nav_messaging", "tap swiperefresh", "wait 2",
                    "tap ReplyToMessageButton", "type PopUpTextEditMessageText Coming,", "tap NewMessageQuickMessagesListView 0", "menu ActionSendMessage", "wait 2", "screen");

                var sent = server.Requests.Single(r => r.Method == "POST" && r.Path == "messages").Body;
                // The typed text followed by the chosen quick message.
                Assert.Contains("\"Text\":\"Coming, On my way \"", sent);
                Assert.Contains("\"OriginalMessageId\":1,\"OriginalFromAlias\":\"Depot\"", sent);
                Assert.Contains("\"DriverId\":7", sent);
                Assert.Contains("[sound] tickSend", output);
                Assert.Contains("MessageDetailsTextView TextView \"Sent\"", output);
            }
        }

        [Fact]
        public void ANewMessageIsSentWithItsFirst500Characters()
        {
            using (var server = Depot("[]"))
            {
                // Types 501 characters; the assertion expects 500 in the body.
                Phone.Run(FleetDeviceDataFolder(), server.Url, LogInAnn, "menu nav_messaging", "menu btnNewMessage",
                    "type PopUpTextEditMessageText " + new string('m', 501), "menu ActionSendMessage", "wait 2");

                Assert.Contains("\"Text\":\"" + new string('m', 500) + "\"", server.Requests.Single(r => r.Method == "POST" && r.Path == "messages").Body);
            }
        }

        [Fact]
        public void AMessagePendingForFifteenMinutesIsMarkedNotSentAndSpoken()
        {
            // Every path that starts with "messages" gets 503, so the send stays pending.
            using (var server = new LocalServer { Answer = path => path.StartsWith("messages") ? (503, "{}") : (200, "{\"success\":true}") }.Start())
            {
                var folder = FleetDeviceDataFolder();
                var sending = Phone.Run(folder, server.Url, LogInAnn, "menu nav_messaging", "menu btnNewMessage", "type PopUpTextEditMessageText Running late", "menu ActionSendMessage", "wait 2", "screen", "back");
                Assert.Contains("MessageDetailsTextView TextView \"Sending…\"", sending);

                try
                {
                    // A second run on the same folder, with the clock moved 15 minutes ahead
                    // before the login.
                    var later = Phone.Run(folder, server.Url, () =>
                    {
                        TimeManager.AdjustDateTimeUITestBackdoor(DateTime.UtcNow.AddMinutes(15));
                        LogInAnn();
                    }, "menu nav_messaging", "wait 2", "screen");

                    Assert.Contains("[speech] Message not sent", later);
                    Assert.Contains("MessageDetailsTextView TextView \"Not sent\"", later);
                    // Exactly one POST to messages reached the server over both runs.
                    Assert.Equal(1, server.Requests.Count(r => r.Method == "POST" && r.Path == "messages"));
                }
                finally
                {
                    // Puts the clock back to the real time even when an assertion fails.
                    TimeManager.AdjustDateTimeUITestBackdoor(DateTime.UtcNow);
                }
            }
        }
    }
}
