using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The promo box of Settings, against the web stand-in reached through WWW_BASE.</summary>
    public class PromoTests
    {
        [Fact]
        public void ListedCodeGivesCoinsOnce()
        {
            var listening = new ManualResetEventSlim();
            int port = FreePort();
            var web = new Process();
            // Runs WebStandIn.dll from the test output folder with the dotnet host named by
            // DOTNET_HOST_PATH, or with "dotnet" from the path when that variable is unset.
            web.StartInfo = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                ArgumentList = { Path.Combine(AppContext.BaseDirectory, "WebStandIn.dll"), port.ToString() },
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            // Output lines arrive on another thread. The first line containing "listening"
            // releases the wait below, and the null Data that ends the stream is ignored.
            web.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null && e.Data.Contains("listening"))
                {
                    listening.Set();
                }
            };
            // Stays false if Start throws, so finally does not touch a process that never ran.
            bool started = false;
            try
            {
                started = web.Start();
                web.BeginOutputReadLine();
                Assert.True(listening.Wait(TimeSpan.FromSeconds(30)), "the web stand-in did not start");
                Environment.SetEnvironmentVariable("WWW_BASE", "http://127.0.0.1:" + port);
                using (var play = new Play())
                {
                    Assert.Contains("Settings(Clone)/Promo/", play.Run("click Settings", "wait 1", "show"));
                    // The first redemption of WELCOME prints the success text, brings the balance
                    // from 0 in the fresh prefs file to 1000, and clears the input field.
                    Assert.Contains("Éxito!", play.Run("type Code WELCOME", "click PressOK", "wait 1"));
                    Assert.Equal(1000, UserInventory.GetSoftCurrency());
                    Assert.Equal("", play.Find<InputField>().text);
                    Assert.Contains("MainMenu(Clone)/Coins: 1000", play.Run("click Close", "wait 1", "show"));

                    play.Run("click Settings", "wait 1");
                    // Sending the same code a second time is refused, and the balance stays at
                    // 1000.
                    Assert.Contains("Código inválido", play.Run("type Code WELCOME", "click PressOK", "wait 1"));
                    Assert.Equal(1000, UserInventory.GetSoftCurrency());

                    // An empty code prints no promo popup and leaves the field interactable.
                    string empty = play.Run("type Code", "click PressOK", "wait 1");
                    Assert.DoesNotContain("promo popup", empty);
                    Assert.True(play.Find<InputField>().interactable);
                    Assert.Contains("MainMenu(Clone)/Coins: 1000", play.Run("click Close", "wait 1", "show"));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("WWW_BASE", null);
                if (started && !web.HasExited)
                {
                    // Kills the whole process tree and waits for it to exit before Dispose.
                    web.Kill(true);
                    web.WaitForExit();
                }
                web.Dispose();
            }
        }

        [Fact]
        public void PromoBoxHidesWithoutTheWebStandIn()
        {
            // A bound socket that does not listen: a request to its port is refused at once.
            using (var closed = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                // Port 0 lets the system choose a free port, and the bound socket keeps it taken
                // until the using block ends.
                closed.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                Environment.SetEnvironmentVariable("WWW_BASE", "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndPoint).Port);
                try
                {
                    using (var play = new Play())
                    {
                        string shown = play.Run("click Settings", "wait 1", "show");
                        Assert.Contains("Settings(Clone)/Music: 1", shown);
                        // With the request refused, Settings still opens, but no Promo children
                        // are shown and no PromoCodes object exists.
                        Assert.DoesNotContain("Promo/", shown);
                        Assert.Null(play.Find<PromoCodes>());
                    }
                }
                finally
                {
                    Environment.SetEnvironmentVariable("WWW_BASE", null);
                }
            }
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
