/*
 * Checks what KickbackApi sends and returns. One test has a hand-run HttpListener capture the
 * exact form body and content type of a VerifyPin post and answer with a JSON reply. Another shows
 * that a call to a port with nothing listening yields a failed response carrying the same
 * exception the event gets. A third covers how ToPost encodes fields. FreeUrl is shared with the
 * in-process test classes to pick their ports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using ZenleNia;
using ZenleNia.Configuration.Model;

namespace Tests
{
    public class KickbackApiTests
    {
        /// <summary>
        /// An address on 127.0.0.1 with a port nothing listens on.
        /// </summary>
        internal static string FreeUrl()
        {
            // Port 0 asks the OS for any unused port, and the listener is stopped once the number
            // has been read.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return $"http://127.0.0.1:{port}/";
        }

        static KickbackApi Api(string url)
        {
            TestApp.Init();
            return new KickbackApi(new ApiConfiguration { Username = "app", Password = "secret" }) { RestRpc = new SimpleJsonRpc(null) { uri = new Uri(url) } };
        }

        [Fact]
        public async Task VerifyPinPostsItsFormFieldsAndParsesTheReply()
        {
            string url = FreeUrl();
            using var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();

            // The call is started before the request is accepted and awaited only after the reply
            // is written; otherwise neither side could finish.
            var call = Api(url).VerifyPin("7001230000000118", "12 34", "O'Neil");
            var context = await listener.GetContextAsync();
            string form = new StreamReader(context.Request.InputStream).ReadToEnd();
            context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"status\":0,\"message\":\"OK\",\"data\":{\"payment_enabled\":\"1\"}}"));
            context.Response.Close();
            var response = await call;

            Assert.Equal("application/x-www-form-urlencoded; charset=utf-8", context.Request.ContentType);
            // The username and password come from the ApiConfiguration, the space in the PIN
            // becomes +, and the apostrophe becomes %27.
            Assert.Equal("method=VerifyPin&username=app&password=secret&cardnumber=7001230000000118&pin=12+34&LastName=O%27Neil", form);
            Assert.True(response.Succeeded);
            Assert.Equal("OK", response.Message);
            Assert.Equal("1", response.Data["payment_enabled"]);
        }

        [Fact]
        public async Task AFailedCallRaisesTheEventAndComesBackWithTheException()
        {
            var api = Api(FreeUrl());
            ExceptionEvent raised = null;
            api.ExceptionEventHandler += (s, e) => raised = e;

            // Nothing listens on the free port, so the call fails instead of throwing.
            var response = await api.ValidateCard("7001230000000118");

            Assert.False(response.Succeeded);
            Assert.NotNull(response.Exception);
            Assert.Same(response.Exception, raised.Exception);
        }

        [Fact]
        public void FormPostEncodesNamesAndValuesDropsNullsAndKeepsEmpties()
        {
            var fields = new List<NameValue> { new NameValue("a b", "x&y=z"), new NameValue("gone", null), new NameValue("empty", ""), new NameValue("name", "Zoë") };

            // The space becomes +, & and = are escaped, the null value drops its whole pair, the
            // empty value stays as "empty=", and ë is UTF-8 encoded as %C3%AB.
            Assert.Equal("a+b=x%26y%3Dz&empty=&name=Zo%C3%AB", fields.ToPost());
        }
    }
}
