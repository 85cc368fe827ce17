namespace Defis.ServiceClient.Tests
{
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Net.Sockets;
    using System.ServiceModel.Configuration;
    using System.Threading;

    /// <summary>
    /// Démarre le serveur de remplacement (stubs/DefiServer), déjà construit, sur l'adresse que
    /// App.config donne au point de terminaison, et l'arrête après les tests.
    /// </summary>
    public sealed class StubFixture : IDisposable
    {
        private readonly Process server;

        public StubFixture()
        {
            ClientSection client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            // Only the scheme, host and port of this address are used.
            Uri address = client.Endpoints[0].Address;

            // Les tests sont dans tests/Defis.ServiceClient.Tests/bin/<configuration>/net48.
            DirectoryInfo output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // From bin/<configuration>/net48, five Parent steps reach the repository root.
            // output.Parent.Name is the configuration, so a Debug test build looks for
            // stubs/DefiServer/bin/Debug/net10.0/DefiServer.dll.
            string serverAssembly = Path.Combine(
                output.Parent.Parent.Parent.Parent.Parent.FullName,
                "stubs", "DefiServer", "bin", output.Parent.Name, "net10.0", "DefiServer.dll");

            this.server = Process.Start(new ProcessStartInfo("dotnet", "\"" + serverAssembly + "\" --urls " + address.GetLeftPart(UriPartial.Authority))
            {
                UseShellExecute = false
            });

            // Attempts 0 to 99 that fail sleep 200 ms, which is about 20 seconds in all. At
            // attempt 100, or once the process has exited, the filter no longer matches and the
            // SocketException leaves the constructor.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (new TcpClient(address.Host, address.Port))
                    {
                        return;
                    }
                }
                catch (SocketException) when (attempt < 100 && !this.server.HasExited)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public void Dispose()
        {
            // WaitForExit after Kill makes sure the server process has ended before disposal
            // returns.
            this.server.Kill();
            this.server.WaitForExit();
        }
    }
}
