/*
 * Serves a changed copy of the packaged data bundle from a local HTTP server. The test checks that
 * the game downloads it with visible progress and uses its content. It also checks that the game
 * skips the bundle when the hash matches, fetches it again once deleted, and still reaches the
 * main menu with no server.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class ResourceUpdateTests
{
    /// <summary>Serves a folder on loopback, sending each file in slow parts so that progress shows.</summary>
    private sealed class SlowServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public string Url { get; }

        public SlowServer(string folder)
        {
            // Binding port 0 lets the system pick a free port, which is read and then released so
            // HttpListener can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = $"http://127.0.0.1:{port}";
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    string path = Path.Combine(folder, context.Request.Url.AbsolutePath.TrimStart('/'));
                    if (!File.Exists(path))
                    {
                        context.Response.StatusCode = 404;
                        context.Response.Close();
                        continue;
                    }
                    byte[] body = File.ReadAllBytes(path);
                    context.Response.ContentLength64 = body.Length;
                    // Each part is Length/8+1 bytes, so a file goes out in at most eight parts. A
                    // 100-byte file sends seven parts of 13 bytes and one of 9; an empty file
                    // sends none.
                    for (int at = 0; at < body.Length; at += body.Length / 8 + 1)
                    {
                        await context.Response.OutputStream.WriteAsync(body, at, Math.Min(body.Length / 8 + 1, body.Length - at));
                        await context.Response.OutputStream.FlushAsync();
                        // Only paths ending in data wait 200 ms per part, which slows the bundle
                        // enough for a progress screen to be caught.
                        if (path.EndsWith("data")) await Task.Delay(200);
                    }
                    context.Response.Close();
                }
            });
        }

        public void Dispose() => _listener.Close();
    }

    [Fact]
    public void ServedBundlesAreDownloadedOnceAndAgainWhenMissing()
    {
        // Points at the host project's build output, in the same configuration folder as this
        // test, where the packaged bundle lies.
        string packaged = Path.Combine(Path.GetDirectoryName(typeof(GameHost).Assembly.Location), "..", "..", "..", "..", "host", "bin",
            new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, "net10.0", "StreamingAssets", "AssetBundles", "data");
        string served = Path.Combine(Path.GetTempPath(), "served-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(served);
        File.Copy(packaged, Path.Combine(served, "data"));
        using (var zip = ZipFile.Open(Path.Combine(served, "data"), ZipArchiveMode.Update))
        {
            zip.GetEntry("RankScore.json").Delete();
            // Scores from 90001 to 90100 replace both boards, so seeing 90100 on the rank list
            // proves the served bundle was loaded.
            string scores = string.Join(",", Enumerable.Range(1, 100).Select(i => $"{{\"Score\":{90000 + i}}}"));
            using var writer = new StreamWriter(zip.CreateEntry("RankScore.json").Open());
            writer.Write($"{{\"RankDataContainers\":{{\"Normal\":[{scores}],\"Rank\":[{scores}]}}}}");
        }
        // Writes the manifest as a zip holding one AssetBundleManifest entry, with one line per
        // bundle: the name, a space, then the hash.
        void Manifest(string bundles)
        {
            File.Delete(Path.Combine(served, "AssetBundles"));
            using var manifest = ZipFile.Open(Path.Combine(served, "AssetBundles"), ZipArchiveMode.Create);
            using var writer = new StreamWriter(manifest.CreateEntry("AssetBundleManifest").Open());
            writer.Write(bundles);
        }
        Manifest("data 0123456789abcdef0123456789abcdef\n");

        using var host = new GameHost();
        using (var server = new SlowServer(served))
        {
            // The 25 screen dumps before sign-in give the slow download time to show up in
            // progress.
            string seconds = string.Concat(Enumerable.Repeat("screen\n", 25));
            string output = host.Run(seconds + GameHost.SignIn + "click ShowRankList\nscreen\n", "--res-server", server.Url);
            var screens = GameHost.Screens(output);
            Assert.Contains(screens, s => s.Contains("_downPrompt=\"文件下载中 ……\"") && s.Contains("_downProcess=\""));
            Assert.Contains("_scoreNum=\"90100\"", screens.Last());
            Assert.Equal(File.ReadAllBytes(Path.Combine(served, "data")), File.ReadAllBytes(Path.Combine(host.Data, "AssetBundles", "data")));

            host.Run("wait 20\n", "--res-server", server.Url);
            Assert.Contains("not need down", host.Err);

            File.Delete(Path.Combine(host.Data, "AssetBundles", "data"));
            // With the local bundle deleted it is fetched again, and the listed bundle that has no
            // served file gets a 404.
            Manifest("data 0123456789abcdef0123456789abcdef\ngone 0123456789abcdef0123456789abcdef\n");
            host.Run("wait 20\n", "--res-server", server.Url);
            Assert.Contains("data down:", host.Err);
            Assert.Contains("HTTP/1.1 404", host.Err);
        }

        // Nothing here serves this address, yet the game must still reach the main menu.
        string offline = host.Run("wait 12\nscreen\n", "--res-server", "http://127.0.0.1:9");
        Assert.Contains("panel MainMenu", offline);
        Directory.Delete(served, true);
    }
}
