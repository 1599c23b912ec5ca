/*
 * Checks how CountryLocationSevice sorts a player into EU, NotEU or Error by pointing
 * GAME_WWW_HOST at a local HttpListener that serves both lookups. Check starts the game and calls
 * GetCountry, then steps frames until the status stops reading working, giving up after 500
 * rounds. The listener task serves exactly two requests before it ends.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class CountryTests
{
    /// <summary>Runs GetCountry against a local server that answers the IP lookup with ip (404 when null) and the
    /// geolocation lookup with the country code; the player's device has the given network.</summary>
    static string Check(string ip, string country, string network = null)
    {
        // Binding to port 0 lets the system choose a free port, and the probe is stopped so that
        // HttpListener can take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using (HttpListener server = new HttpListener())
        {
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            Task.Run(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = server.GetContext();
                    // Requests for /json.gp get geolocation JSON that echoes the ip and the
                    // country, and any other path gets the raw ip text.
                    bool geo = context.Request.Url.AbsolutePath == "/json.gp";
                    string body = geo ? "{\"geoplugin_request\":\"" + ip.Trim() + "\",\"geoplugin_countryCode\":\"" + country + "\",\"geoplugin_currencyCode\":\"EUR\"}" : ip;
                    // A null ip is answered with a 404 and an empty body, which the second test
                    // expects to end as Error.
                    context.Response.StatusCode = body == null ? 404 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            Environment.SetEnvironmentVariable("GAME_WWW_HOST", "http://127.0.0.1:" + port);
            try
            {
                NewGame.Start(network);
                GameHost.Execute("call MainProcessLogic CountryLocationSevice GetCountry");
                // 500 rounds of one frame plus 10 ms give the lookup about five seconds.
                for (int i = 0; i < 500 && GameHost.Execute("get MainProcessLogic CountryLocationSevice status") == "working"; i++)
                {
                    GameHost.Frames(1);
                    Thread.Sleep(10);
                }
                return GameHost.Execute("get MainProcessLogic CountryLocationSevice status");
            }
            finally
            {
                // The variable is cleared in finally so that later tests do not reach the stopped
                // server.
                Environment.SetEnvironmentVariable("GAME_WWW_HOST", null);
                server.Stop();
            }
        }
    }

    [Fact]
    public void IrelandIsInTheEu()
    {
        Assert.Equal("EU", Check("203.0.113.7\n", "IE"));
    }

    [Fact]
    public void OtherCountryIsNotEuAndFailedLookupOrNoNetworkIsError()
    {
        Assert.Equal("NotEU", Check("203.0.113.7\n", "IR"));
        Assert.Equal("Error", Check(null, "DE"));
        // The lookups would succeed here, but with the network set to none the result is still
        // Error.
        Assert.Equal("Error", Check("203.0.113.7\n", "IR", "none"));
    }
}
