// Stand-in for the game's score server, on the loopback address with the port its starter gives. It
// keeps each posted score (Nick, Score, GameName) with an Id and the date, ranks a game's records by
// score, highest first, and answers the top three and the records before, at and after the new one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class ScoreServer : IDisposable
{
    private readonly HttpListener _listener = new HttpListener();
    private readonly List<Record> _records = new List<Record>();

    public ScoreServer(int port)
    {
        Url = "http://127.0.0.1:" + port + "/";
        _listener.Prefixes.Add(Url);
        _listener.Start();
        Task.Run(Serve);
    }

    public string Url { get; }

    public void Dispose()
    {
        _listener.Close();
    }

    private async Task Serve()
    {
        while (_listener.IsListening)
        {
            var context = await _listener.GetContextAsync();
            var body = Encoding.UTF8.GetBytes(Save(new StreamReader(context.Request.InputStream).ReadToEnd()));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private string Save(string json)
    {
        var posted = JsonDocument.Parse(json).RootElement;
        lock (_records)
        {
            var record = new Record(_records.Count + 1, posted.GetProperty("Nick").GetString(), posted.GetProperty("Score").GetInt32(),
                posted.GetProperty("GameName").GetString(), DateTime.Now);
            _records.Add(record);
            var ranking = _records.Where(r => r.GameName == record.GameName).OrderByDescending(r => r.Score).ToList();
            var current = ranking.IndexOf(record);
            object At(int index) => index < 0 || index >= ranking.Count ? null : new
            {
                ranking[index].Id, ranking[index].Nick, ranking[index].Score, Ranking = index + 1, Date = ranking[index].Date.ToString("s")
            };
            return JsonSerializer.Serialize(new
            {
                FirstRecord = At(0), SecondRecord = At(1), ThirdRecord = At(2),
                BeforeRecord = At(current - 1), CurrentRecord = At(current), AfterRecord = At(current + 1)
            });
        }
    }

    private record Record(int Id, string Nick, int Score, string GameName, DateTime Date);
}
