/// <summary>
/// A news item with read-only header and message text plus a settable unread flag.
/// </summary>
public interface INewsMessage {
    string Header { get; }
    string Message { get; }
    bool Unread { get; set; }
}
