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
    /// geolocation lookup with the country code.</summary>
    static CountryLocationSevice.Status Check(string ip, string country)
    {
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
                    bool geo = context.Request.Url.AbsolutePath == "/json.gp";
                    string body = geo ? "{\"geoplugin_request\":\"" + ip.Trim() + "\",\"geoplugin_countryCode\":\"" + country + "\",\"geoplugin_currencyCode\":\"EUR\"}" : ip;
                    context.Response.StatusCode = body == null ? 404 : 200;
                    byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            Environment.SetEnvironmentVariable("GAME_WWW_HOST", "http://127.0.0.1:" + port);
            try
            {
                StandIn.Reset();
                CountryLocationSevice service = new GameObject("CountryLocationSevice").AddComponent<CountryLocationSevice>();
                service.GetCountry();
                for (int i = 0; i < 500 && service.status == CountryLocationSevice.Status.working; i++)
                {
                    StandIn.Frame();
                    Thread.Sleep(10);
                }
                return service.status;
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_WWW_HOST", null);
                server.Stop();
            }
        }
    }

    [Fact]
    public void IrelandIsInTheEu()
    {
        Assert.Equal(CountryLocationSevice.Status.EU, Check("203.0.113.7\n", "IE"));
    }

    [Fact]
    public void OtherCountryIsNotEuAndFailedLookupIsError()
    {
        Assert.Equal(CountryLocationSevice.Status.NotEU, Check("203.0.113.7\n", "IR"));
        Assert.Equal(CountryLocationSevice.Status.Error, Check(null, "DE"));
    }
}
