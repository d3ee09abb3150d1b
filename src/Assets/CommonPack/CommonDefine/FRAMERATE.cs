/// <summary>
/// Frame-rate setting; GameArchive maps FPS_60 to 60 and FPS_30 to 30 target frames.
/// </summary>
public enum FRAMERATE
{
    FPS_30,
    FPS_60,
}
