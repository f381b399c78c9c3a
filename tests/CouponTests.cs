/*
 * Tests coupon redemption end to end across two processes. The CouponServer stub runs on a free
 * loopback port, and the host runs with http_proxy pointed at that port, so the game's HTTP
 * requests reach the stub. Commands go to the host's standard input, and each 'show' dump is
 * parsed from its output. The test then checks the notices shown, the preferences file in the
 * shared temporary HOME, and the service's log, and finally reruns the host after the service is
 * gone.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Coupons: the host runs as its own process with http_proxy pointing at the coupon service's stand-in.
/// </summary>
public class CouponTests
{
    /// <summary>
    /// Every host run begins with these commands, so the coupon commands that follow act on the
    /// screen these commands leave open.
    /// </summary>
    private const string Game = "click Start\nclick Play\nclick TutorialClose\nclick Setting\n";

    private static Process Launch(string sDll, string sArgs, string sHome, int iProxyPort)
    {
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + sDll + "\" " + sArgs)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
        };
        // The PlayerPrefs stub writes under $HOME/.config/unity3d, so a temporary HOME isolates
        // the run and lets the test read the file afterwards.
        psi.Environment["HOME"] = sHome;
        // The other proxy and locale variables are removed so the machine's settings can neither
        // bypass this proxy nor change the child's UI culture.
        psi.Environment["http_proxy"] = "http://127.0.0.1:" + iProxyPort;
        foreach (string s in new[] { "HTTP_PROXY", "no_proxy", "NO_PROXY", "LANG", "LC_ALL" }) psi.Environment.Remove(s);
        return Process.Start(psi);
    }

    /// <summary>Runs the host on the commands and returns the notice text of each 'show'.</summary>
    private static string[] Notices(string sCommands, string sHome, int iProxyPort)
    {
        using Process host = Launch(Path.Combine(AppContext.BaseDirectory, "Host.dll"), "", sHome, iProxyPort);
        host.StandardInput.Write(Game + sCommands);
        host.StandardInput.Close();
        string s = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        // Each 'show' output begins with "[screen]", so Skip(1) drops whatever was printed before
        // the first one. The regex takes the quoted InfoText value, and a screen without it yields
        // an empty string. For example, '[screen] ... InfoText "abc"' gives abc.
        return s.Split("[screen]").Skip(1).Select(screen => Regex.Match(screen, "InfoText \"(.*)\"").Groups[1].Value).ToArray();
    }

    /// <summary>
    /// Port 0 lets the OS pick a free port, and the listener is stopped so the service can bind
    /// that port.
    /// </summary>
    private static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return iPort;
    }

    [Fact]
    public void CouponsAreRedeemedAgainstTheServiceOnce()
    {
        string home = Directory.CreateTempSubdirectory().FullName;
        string bin = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
        // Four levels above bin/<configuration>/net10.0 is the repository root; the server path
        // reuses the test build's configuration folder name.
        string root = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", ".."));
        string server = Path.Combine(root, "stubs", "CouponServer", "bin", new DirectoryInfo(bin).Parent.Name, "net10.0", "CouponServer.dll");
        int port = FreePort();

        string[] notices;
        string log;
        using (Process service = Launch(server, "--urls http://127.0.0.1:" + port, home, port))
        {
            // Waiting for the ready line means the host's first request finds the service
            // listening.
            Assert.Equal("[coupon] ready", service.StandardOutput.ReadLine());
            // Five attempts are made: a three-letter input, a code padded with spaces in lower
            // case, the same code in capitals, an unknown code and a closed one.
            notices = Notices("set CouponInput abc\nclick CouponOk\nshow\nclick Okay\n" +
                "set CouponInput  spring0001 \nclick CouponOk\nshow\nclick Okay\nset CouponInput SPRING0001\nclick CouponOk\nshow\nclick Okay\n" +
                "set CouponInput NOSUCH0001\nclick CouponOk\nshow\nclick Okay\nset CouponInput CLOSED0001\nclick CouponOk\nshow\n", home, port);
            // The service never exits by itself, so it is killed first; reading to the end then
            // returns everything it logged.
            service.Kill();
            log = service.StandardOutput.ReadToEnd();
        }
        // The third notice shows that the padded lower-case code and SPRING0001 count as the same
        // coupon, so the second redemption is refused.
        Assert.Equal(new[] { "优惠券的数量是10.", "衣服和物品已经添加.", "This coupon is already used.", "This coupon is not present.", "This coupon is not available." }, notices);

        string prefs = File.ReadAllText(Path.Combine(home, ".config", "unity3d", "playerprefs.json"));
        Assert.Contains("\"InApp0_0\":\"1\"", prefs);
        // The id is the player's eight-character GameID; every request in the log must carry it.
        string id = Regex.Match(prefs, "\"GameID\":\"([a-z0-9]{8})\"").Groups[1].Value;
        // Exactly four requests are expected, each with a ten-character upper-case code, so the
        // padded input was trimmed and upper-cased before it was sent, and the three-letter input
        // was never sent.
        Assert.Equal(4, Regex.Matches(log, "coupon=[A-Z0-9]{10} id=" + id + " ").Count);
        Assert.DoesNotContain("coupon=ABC", log);

        // Nothing listens on the port any more, so the request fails and the network notice
        // appears. Because '.' in the regex stops at a line end, this expectation holds only with
        // the line breaks written out as backslash-n in the dump.
        Assert.Equal(new[] { "网络错误.\\n\\n请检查您的互联网连接，然后重试." }, Notices("set CouponInput SPRING0002\nclick CouponOk\nshow\n", home, port));
    }
}
