// Stand-in for Unity's WWW download: a real HTTP GET (or file:// read) on a background task (UnityEngine.WWW).
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine;

public enum ThreadPriority { Normal = 2 }

// The background task fills the result, then sets isDone.
public partial class WWW : IDisposable
{
    static readonly HttpClient http = new();
    readonly CancellationTokenSource cancel = new();
    volatile bool done;
    byte[] data = Array.Empty<byte>();
    string err;

    public WWW(string url)
    {
        this.url = url;
        Task.Run(Fetch);
    }

    public string url { get; }
    public bool isDone => done;
    // Null on success; the reason on failure or a non-2xx answer.
    public string error => done ? err : null;
    public string text => done ? AssetFormats.Utf8(data) : "";
    public ThreadPriority threadPriority { get; set; }

    public void Dispose() => cancel.Cancel();

    async Task Fetch()
    {
        try
        {
            var uri = new Uri(url);
            if (uri.IsFile) data = await File.ReadAllBytesAsync(uri.LocalPath, cancel.Token);
            else
            {
                using HttpResponseMessage answer = await http.GetAsync(uri, cancel.Token);
                byte[] body = await answer.Content.ReadAsByteArrayAsync(cancel.Token);
                if (answer.IsSuccessStatusCode) data = body;
                else err = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
        }
        catch (Exception e) { err = e.Message; }
        done = true;
    }
}
