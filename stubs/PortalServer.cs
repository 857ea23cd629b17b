// Stand-in for the game portal's server, which GameParameters asks at every start whether the
// application is activated. It listens on a free 127.0.0.1 port: a GET of the access page with
// Action=ActivateApp and a game name (g=) gets the activation answer; any other request an HTTP
// error status.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

public sealed class PortalServer : IDisposable
{
	const string AccessPath = "/connecteurs/access.asp";
	const string ActivationAnswer = "<GARLEZO><ActivateApp><Activation>1</Activation><DesactivationURL></DesactivationURL></ActivateApp></GARLEZO>";

	readonly HttpListener listener = new HttpListener();

	/// <summary>The access page's address, for GameParameters.baseURL.</summary>
	public string url { get; private set; }

	public PortalServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		url = "http://127.0.0.1:" + port + AccessPath;
		Serve();
	}

	async void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; } // closed
			HttpListenerRequest request = context.Request;
			bool served = request.Url.AbsolutePath == AccessPath;
			bool activation = served && request.HttpMethod == "GET" && request.QueryString["Action"] == "ActivateApp" && !string.IsNullOrEmpty(request.QueryString["g"]);
			context.Response.StatusCode = activation ? 200 : served ? 400 : 404;
			if (activation)
			{
				byte[] body = Encoding.UTF8.GetBytes(ActivationAnswer);
				context.Response.ContentType = "text/xml";
				context.Response.OutputStream.Write(body, 0, body.Length);
			}
			context.Response.Close();
		}
	}

	public void Dispose() { listener.Close(); }
}
