namespace WelbeVo
{
    /// <summary>
    /// A component whose debug traces PriledexUnit switches on when its debug mode is enabled.
    /// </summary>
    public interface IDebuggable
    {
        void SetDebugModeEnabled(bool isDebugModeEnabled);
    }
}
