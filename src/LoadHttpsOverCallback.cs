/// <summary>
/// What a download hands back: its content, whether it succeeded, and the server it came from.
/// </summary>
public delegate void LoadHttpsOverCallback(string content, bool isSuccess, string url);
