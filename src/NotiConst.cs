/// <summary>
/// Message names for the facade's command system; AppFacade registers START_UP to StartUpCommand
/// and StartUp sends it.
/// </summary>
public class NotiConst {
    public const string START_UP = "StartUp";
    public const string DISPATCH_MESSAGE = "DispatchMessage";

    public const string UPDATE_MESSAGE = "UpdateMessage";
    public const string UPDATE_EXTRACT = "UpdateExtract";
    public const string UPDATE_DOWNLOAD = "UpdateDownload";
    public const string UPDATE_PROGRESS = "UpdateProgress";
    public const string UPDATE_PROGRESS_NUM = "UpdateProgressnum";
}
